namespace Tellenia.DeskList
{
    /// <summary>
    /// The notice of FormTodoListsLimit for the account's limit of invitations.
    /// </summary>
    internal class FormInvitationsLimit : FormTodoListsLimit
    {
        public FormInvitationsLimit(string url)
            : base(url, "Invitations Limit Reached",
                "Your account has reached its limit of invitations, so this invitation was not sent. You can raise the limit with an add-on.",
                "Get More Invitations")
        {
        }
    }
}
