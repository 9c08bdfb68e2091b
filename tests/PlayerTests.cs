/*
 * Exercises sign-in, registration, login and account edits through the player forms of a game
 * started with a server from Play.Server, then checks the result in the game's account data and on
 * the server itself. Helpers type into and click the forms by path, open the guest or player
 * center, finish the verification step, and call the server's API directly, outside the game, to
 * read what it stored. A guest gets the Guest Center; once the account is completed or registered,
 * the Player Center opens instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using PelveViaService;
using UnityEngine;
using Xunit;

/// <summary>The player's account through its forms, against the game server's stand-in.</summary>
public class PlayerTests
{
    const string Canvas = "_PelveVia/Runtime/UI/Canvas/";
    const string Guest = Canvas + "UI Guest Center/", Center = Canvas + "UI Player Center/";
    const string Login = Canvas + "UI Login Or Reg/Login/", Reg = Canvas + "UI Login Or Reg/Reg/";
    const string Zombie = "_PelveVia/Runtime/UI/Cover Camera/Verify War(Clone)/Zombie";

    /// <summary>
    /// The screen line of the tips popup showing this text, for matching against Show.
    /// </summary>
    static string Tip(string text) { return "UI Tips/Tips/Text: \"" + text + "\""; }

    /// <summary>
    /// Reads the text of the form's Nickname input field, which the Nickname Button fills.
    /// </summary>
    static string Nickname(string form) { return Host.Find(form + "Nickname").GetComponent<UnityEngine.UI.InputField>().text; }

    /// <summary>The data of a call to the server, or its errcode.</summary>
    static JsonElement Ask(PelveViaServer server, string api, params string[] kv)
    {
        // kv holds keys and values in turn; an odd count throws at kv[i + 1], and a repeated key
        // keeps its last value.
        var form = new Dictionary<string, string>();
        for (int i = 0; i < kv.Length; i += 2) form[kv[i]] = kv[i + 1];
        using (var client = new HttpClient())
        {
            // Blocks on the POST and on reading the reply through Result; the URL is the server's
            // base URL, then "crazy2048/", then the api name.
            var text = client.PostAsync(server.BaseUrl + "crazy2048/" + api, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
            var root = JsonDocument.Parse(text).RootElement;
            // The reply's "ret" must be a JSON string or GetString throws; "0" returns the "data"
            // property, anything else the "errcode" property.
            return root.GetProperty(root.GetProperty("ret").GetString() == "0" ? "data" : "errcode");
        }
    }

    /// <summary>Logs in with the password "secret" (its MD5).</summary>
    static JsonElement SignIn(PelveViaServer server, string account)
    {
        return Ask(server, "player/login", "account", account, "pwd", "5ebe2294ecd0e0f08eab7690d2a6ee69");
    }

    static Host OpenCenter(Host host)
    {
        GC.Player.PlayerCenter();
        // Waits 0.1 s so the opened form is on screen before the caller clicks it.
        host.Wait(0.1f);
        return host;
    }

    static void CompleteGuest(Host host, string account)
    {
        // Type takes the field path, a space, then the text to enter.
        host.Type(Guest + "Account " + account);
        host.Type(Guest + "Password secret");
        host.Type(Guest + "Email " + account + "@example.com");
        host.Click(Guest + "Save Button");
    }

    /// <summary>Clicks the zombie until it falls, and waits for the check to close.</summary>
    static void PassVerification(Host host)
    {
        // At most 12 clicks; if the zombie's "isDead" flag is still false then, the loop ends and
        // the null check on the verification form fails.
        for (int i = 0; i < 12 && !Host.Find(Zombie).GetComponent<Animator>().GetBool("isDead"); i++) host.Click(Zombie);
        // The 4.5 s wait lets the verification form close after the zombie falls.
        host.Wait(4.5f);
        Assert.Null(Host.Find(Canvas + "UI Verification"));
    }

    [Fact]
    public void FirstStartSignsInAsAGuestAndSavesTheAccount()
    {
        string save = Play.NewSave();
        using (var server = Play.Server())
        {
            Play.Home(save, server: server);
            var guest = GC.Player.Data.AccountData;
            // isGuest 1 marks the account that the first start created.
            Assert.Equal(1, guest.isGuest);
            // A second start on the same save must come back with the same guest id and token, so
            // the guest account is kept, not created anew.
            Play.Home(save, server: server);
            Assert.Equal(guest.accountId, GC.Player.Data.AccountData.accountId);
            Assert.Equal(guest.accessToken, GC.Player.Data.AccountData.accessToken);
        }
    }

    [Fact]
    public void GuestCenterCompletesTheGuestAccount()
    {
        using (var server = Play.Server())
        {
            var host = OpenCenter(Play.Home(server: server));
            int id = GC.Player.Data.AccountData.accountId;
            CompleteGuest(host, "hero_one");
            Assert.Contains(Tip("Done!"), host.Show());
            Assert.Equal(0, GC.Player.Data.AccountData.isGuest);
            // Completing keeps the guest's account id: the server logs the new account name in as
            // that same id.
            Assert.Equal(id, SignIn(server, "hero_one").GetProperty("accountId").GetInt32());
        }
    }

    [Fact]
    public void AfterLogoutRegisteringAndLoggingInWork()
    {
        using (var server = Play.Server())
        {
            var host = OpenCenter(Play.Home(server: server));
            host.Click(Guest + "Logout Button");
            OpenCenter(host);
            host.Click(Login + "Toggle Button");
            host.Type(Reg + "Account newbie");
            host.Type(Reg + "Password secret");
            host.Type(Reg + "Email newbie@mail");
            host.Click(Reg + "Submit Button");
            Assert.Contains(Tip("Please enter a valid email."), host.Show());
            host.Type(Reg + "Email newbie@mail.com");
            host.Click(Reg + "Submit Button");
            PassVerification(host);
            Assert.Contains(Tip("Registered!"), host.Show());
            Assert.Equal("newbie", GC.Player.Data.AccountData.account);

            OpenCenter(host);
            host.Click(Center + "Logout Button");
            OpenCenter(host);
            host.Type(Login + "Account newbie");
            host.Type(Login + "Password wrong");
            // A login submit also needs the check; the wrong password leaves no account signed in.
            host.Click(Login + "Submit Button");
            PassVerification(host);
            Assert.Contains(Tip("Wrong account or password."), host.Show());
            Assert.False(GC.Player.IsAccountExist);
            // No PassVerification precedes this second submit, and its tip is read straight after
            // it.
            host.Type(Login + "Password secret");
            host.Click(Login + "Submit Button");
            Assert.Contains(Tip("Logged in!"), host.Show());
            Assert.Equal("newbie@mail.com", GC.Player.Data.AccountData.email);
        }
    }

    [Fact]
    public void GuestCenterAndPlayerCenterSaveASexChangedAlone()
    {
        using (var server = Play.Server())
        {
            var host = OpenCenter(Play.Home(server: server));
            string account = GC.Player.Data.AccountData.account;
            // Only the password and the sex are given; saving them makes the account non-guest, so
            // reopening shows the Player Center.
            host.Type(Guest + "Password secret");
            host.Click(Guest + "Sex/1");
            host.Click(Guest + "Save Button");
            Assert.Contains(Tip("Done!"), host.Show());
            Assert.Equal(1, GC.Player.Data.AccountData.sex);
            host.Click(Guest + "UI Window/Close Button");
            OpenCenter(host);
            host.Click(Center + "Sex/0");
            host.Click(Center + "Save Button");
            // The server's login reply holds sex 0, so the player center saved the change with no
            // other field edited.
            Assert.Equal(0, SignIn(server, account).GetProperty("sex").GetInt32());
        }
    }

    [Fact]
    public void PlayerCenterSavesANewNicknameAndCountry()
    {
        using (var server = Play.Server())
        {
            var host = OpenCenter(Play.Home(server: server));
            CompleteGuest(host, "hero_two");
            host.Click(Guest + "UI Window/Close Button");
            OpenCenter(host);
            host.Click(Center + "Nickname Button");
            string nick = Nickname(Center);
            // The random nickname is "player" followed by eight digits.
            Assert.Matches("^player[0-9]{8}$", nick);
            host.Click(Center + "Country Button");
            // The selector opens with "Oceania" as a title; the third continent and third country
            // in their lists give France, stored on the server as "FR".
            Assert.Contains("Title: \"Oceania\"", host.Show());
            Assert.True(host.Click(Canvas + "UI Country Selectors/Continents/Continent Li(Clone)#3"));
            Assert.True(host.Click(Canvas + "UI Country Selectors/Countries/Country Li(Clone)#3"));
            Assert.Contains("Country Button/Title: \"France\"", host.Show());
            host.Click(Center + "Save Button");
            Assert.Contains(Tip("Done!"), host.Show());
            var held = SignIn(server, "hero_two");
            Assert.Equal(nick, held.GetProperty("nickName").GetString());
            Assert.Equal("FR", held.GetProperty("countryId").GetString());
        }
    }

    [Fact]
    public void RandomNicknameInChinaComesFromTheWordLists()
    {
        string save = Play.NewSave();
        using (var server = Play.Server())
        {
            Play.Home(save, server: server);
            // The language is written to the save before the second start, so the game begins in
            // Chinese and draws nicknames from the Chinese word lists.
            GC.GameSetting.Setting.language = "China";
            GC.GameSetting.Save();
            var host = OpenCenter(Play.Home(save, server: server));
            host.Click(Guest + "Nickname Button");
            string nick = Nickname(Guest);
            string adjectives = File.ReadAllText(Host.DefaultDataFolder() + "/StreamingAssets/1.0/Localization/China/China_Nickname_ADJ.txt");
            // Six characters, the first three of which appear in the adjective list read from the
            // streaming assets.
            Assert.Equal(6, nick.Length);
            Assert.Contains(nick.Substring(0, 3), adjectives);
        }
    }

    [Fact]
    public void AnUnknownTokenGetsItsTipAndLogsOut()
    {
        using (var server = Play.Server())
        {
            var host = OpenCenter(Play.Home(server: server));
            CompleteGuest(host, "hero_three");
            host.Click(Guest + "UI Window/Close Button");
            // Signing in from outside the game gives the account a new token, so the one the game
            // holds is refused on the next save, which shows the expiry tip and signs the player
            // out.
            SignIn(server, "hero_three");
            OpenCenter(host);
            host.Click(Center + "Nickname Button");
            host.Click(Center + "Save Button");
            Assert.Contains(Tip("Your sign-in has expired, please log in again."), host.Show());
            Assert.False(GC.Player.IsAccountExist);
        }
    }
}
