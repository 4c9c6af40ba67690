/*
 * Holds the stored sync values and answers three checks on them: whether a master id, an API key
 * and an invite code are present.
 */
namespace Tellenia.DeskList.Data
{
    /// <summary>
    /// The one row of the sync_information table.
    /// </summary>
    class SyncInformation
    {
        public int masterId;
        public string lastPullAt;
        public string api_key;
        private string inviteCode;

        public SyncInformation()
        {
        }

        public SyncInformation(int masterId, string lastPullAt, string api_key, string inviteCode)
        {
            this.masterId = masterId;
            this.lastPullAt = lastPullAt;
            this.api_key = api_key;
            this.inviteCode = inviteCode;
        }

        public bool HasMasterId()
        {
            // Zero is read as no master id, so an id of 0 from storage counts as absent.
            return masterId != 0;
        }

        public bool HasAccount
        {
            get { return !string.IsNullOrEmpty(api_key); }
        }

        public bool Invited
        {
            get { return !string.IsNullOrEmpty(inviteCode); }
        }
    }
}
