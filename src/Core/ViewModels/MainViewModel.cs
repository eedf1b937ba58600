/*
 * The start view model that App registers in Initialize.
 */
using MvvmCross.Core.ViewModels;

namespace Solsalor.Core.ViewModels
{
    public class MainViewModel : MvxViewModel
    {
    }
}
