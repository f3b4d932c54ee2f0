public class GameSetting
{
    /// the build's channel
    public static Define.Channel_Type CHANNEL_TYPE = Define.Channel_Type.kMyGame;

    /// the game server: this machine
    public static string GameHttpUrl = "http://localhost/game";
}
