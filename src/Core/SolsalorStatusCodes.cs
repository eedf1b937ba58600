/*
 * Outcomes that SyncService.Sync returns in place of throwing.
 */
namespace Solsalor.Core
{
    public enum SolsalorStatusCodes
    {
        Success,
        ServerError,
        UnkownError,
        NoSignaturesAndCampaigns
    }
}
