// Stand-in for the game server, in-process at the URL it is started on (GameSetting.GameHttpUrl, this machine):
// 1116 answers NEWHERO by the count of login claims it has answered; 1121, 1122 and 1154 accept;
// 1123 answers VALUE 1 for a code of its list not used before, else 0; 1200, a purchase, is refused
// unless the store says paid.
using System.Collections.Generic;
using System.Linq;

public class Game_Server
{
    // id_name_level_talent1_..._talent5; empty on the days without a hero
    private static readonly string[] login_heroes = { "1007_Brann_1_3_0_12_0_0", "", "", "", "", "", "1021_Sigrid_2_5_8_0_14_0" };
    private static readonly string[] redeem_codes = { "WELCOME2026", "FESTIVALGIFT2026" };

    private readonly HashSet<string> used_codes = new HashSet<string>();
    private int login_claims;

    public static void start(string url)
    {
        Net.listen(url, new Game_Server().answer);
    }

    private ActionResult answer(int action, ActionParam param)
    {
        ActionResult result = new ActionResult();
        switch (action)
        {
            case 1116:
                result["NEWHERO"] = login_claims < login_heroes.Length ? login_heroes[login_claims] : "";
                login_claims++;
                break;
            case 1121:
            case 1122:
            case 1154:
                break;
            case 1123:
                string code = param["Code"].ToString();
                result["VALUE"] = redeem_codes.Contains(code) && used_codes.Add(code) ? 1 : 0;
                break;
            case 1200:
                if (!Store.buy((int)param["ID"]))
                {
                    result.error = "purchase refused";
                }
                break;
            default:
                result.error = "unknown action";
                break;
        }
        return result;
    }
}
