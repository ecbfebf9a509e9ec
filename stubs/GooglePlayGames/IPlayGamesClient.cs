// Stand-in for Google Play Games: IPlayGamesClient, the client type the game's PlayGamesClientFactory hands out.
namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
    }
}
