/*
 * Checks the launch state and the status-bar menu items Show, Update and Exit by sending menu
 * choices to AppRunner and reading its printed output.
 */
using Xunit;

namespace Solsalor.Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchPutsTheMenuIntoTheStatusBarAndHidesTheMainWindow()
        {
            using (var app = new AppRunner())
            {
                var output = app.Run("");
                Assert.Contains("[status bar] Show | Update | Diagnosis | Exit", output);
                Assert.Contains("[window] MainViewModel hidden", output);
                // No output line may mention visible, so launching alone shows no window.
                Assert.DoesNotContain("visible", output);
            }
        }

        [Fact]
        public void ShowMakesTheMainWindowVisible()
        {
            using (var app = new AppRunner())
            {
                Assert.Contains("[window] MainViewModel visible", app.Run("Show\n"));
            }
        }

        [Fact]
        public void UpdateChecksTheBrandsAppcast()
        {
            using (var app = new AppRunner())
            {
                Assert.Contains("[Sparkle] checking for updates at https://updates-a.example/downloads/easysyncmacauto/appcast.xml", app.Run("Update\n"));
            }
        }

        [Fact]
        public void ExitEndsTheAppAndOtherLinesChangeNothing()
        {
            using (var app = new AppRunner())
            {
                // Nothing is not a menu item, and Show comes after Exit; the output must end with
                // the menu line, so neither of them adds any window line.
                var output = app.Run("Nothing\nExit\nShow\n");
                Assert.EndsWith("[status bar] Show | Update | Diagnosis | Exit\n", output);
            }
        }
    }
}
