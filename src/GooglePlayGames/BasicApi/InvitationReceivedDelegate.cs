/*
 * Callback signature for an incoming multiplayer invitation, with an auto-accept flag.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
