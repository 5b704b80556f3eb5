// Stand-in for the Google Play Games plug-in (outside code): the two classes that the game's
// delegates name. Nothing calls a member.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}
