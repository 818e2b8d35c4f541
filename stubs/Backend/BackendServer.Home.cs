// Stands in for the game's server: the home scene's endpoints (version, name, avatar, first
// login, email OTP, battle limits, logout, crafted cards, deck card count) and the socket's
// analytics event. Part of BackendServer.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        /// <summary>A client release; the list runs newest first (entry 0 is the current release).</summary>
        public class Release
        {
            public string name;
            public bool isMaintenance, forceUpdateRestricted;
        }

        public readonly List<Release> Releases = new List<Release> { new Release { name = "1.0" } };
        /// <summary>Whether league duels are limited to MaxBattleCount a day.</summary>
        public bool LimitedBattles = true;
        public int MaxBattleCount = 5;
        /// <summary>Every OTP mail sent: the address and its code.</summary>
        public readonly List<KeyValuePair<string, string>> Mails = new List<KeyValuePair<string, string>>();
        /// <summary>Every analytics report: the wallet and whether the player is online.</summary>
        public readonly List<KeyValuePair<string, bool>> Analytics = new List<KeyValuePair<string, bool>>();
        const int MaxOtpChecks = 5;

        partial class User
        {
            public string otp, otpEmail;
            public int otpChecks, deckCards;
            public readonly List<(int serie, int id, int attack, int life)> crafted = new List<(int, int, int, int)>();
        }

        /// <summary>A card the player bought (outside the game): a crafted copy in card serie 1–9.</summary>
        public void GiveCard(string wallet, int serie, int id, int attack, int life)
        {
            lock (users) users.First(u => u.wallet == wallet).crafted.Add((serie, id, attack, life));
        }

        /// <summary>The player's fuel, as buying or spending it on the portal leaves it.</summary>
        public void SetFuel(string wallet, double fuel)
        {
            lock (users) users.First(u => u.wallet == wallet).fuel = fuel;
        }

        /// <summary>The player's rating, as duels played since leave it; the league follows it.</summary>
        public void SetRating(string wallet, int rating)
        {
            lock (users) users.First(u => u.wallet == wallet).rating = rating;
        }

        /// <summary>item/v2/get-tcg-version, which the game asks without a token.</summary>
        object Versions() => new { success = true, data = new { version = Releases }, msg = "Versions" };

        (int, object)? HomeSocket(User user, string name, JToken arg)
        {
            if (name != "analytics" || user == null) return null;
            Analytics.Add(new KeyValuePair<string, bool>(user.wallet, (bool)arg));
            return (200, new object[0]);
        }

        (int, object)? HomeApi(Call call)
        {
            User me = call.me;
            switch (call.route)
            {
                case "POST users/set-name":
                    string name = call.form.GetValueOrDefault("name")?.Trim();
                    if (string.IsNullOrEmpty(name) || name.Length > 20)
                        return (400, new { success = false, msg = "Name must have 1 to 20 characters" });
                    me.name = name;
                    return (200, new { success = true, msg = "Name saved" });
                case "POST users/set-user-avatar":
                    me.avatarName = call.form["name"];
                    me.avatarIndex = int.Parse(call.form["index"]);
                    return (200, new { success = true, msg = "Avatar saved" });
                case "PUT users/set-tcg-first-login-to-false":
                    me.newLogin = false;
                    return (200, new { success = true, msg = "First login done" });
                case "POST users/logout":
                    tokens.Remove(call.request.Headers["Authorization"]);
                    return (200, new { success = true, msg = "Logged out" });
                case "POST users/add-cards-count-to-user":
                    me.deckCards = int.Parse(call.form["cards"]);
                    return (200, new { success = true, msg = "Cards count saved" });
                case "GET users/v2/get-battle-restriction-status":
                    return (200, new { success = true, data = new { battleStatusRes = new { id = 1, isLimitedBattles = LimitedBattles }, seasonBlockTime = DateTime.UtcNow >= seasonStart.AddDays(30) }, msg = "Battle restriction" });
                case "GET users/get-all-battles-count":
                    TimeSpan left = DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow;
                    return (200, new
                    {
                        success = true, msg = "Battle count",
                        data = new
                        {
                            battleCountResponse = me.battleCount == 0 ? null : new { id = me.id, userId = me.id, count = me.battleCount },
                            maxBattleCount = MaxBattleCount, diff = new { hours = left.Hours, minutes = left.Minutes, seconds = left.Seconds }
                        }
                    });
                case "POST auth/send-otp-for-crypto-email":
                    string email = call.form.GetValueOrDefault("email") ?? "";
                    if (!System.Text.RegularExpressions.Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[a-z]{2,}$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        return (400, new { success = false, msg = "Invalid email" });
                    if (users.Any(u => u != me && u.email == email))
                        return (400, new { success = false, msg = "Email already in use" });
                    (me.otp, me.otpEmail, me.otpChecks) = (Random.Shared.Next(1000, 10000).ToString(), email, 0);
                    Mails.Add(new KeyValuePair<string, string>(email, me.otp));
                    return (200, new { success = true, msg = "Otp sent" });
                case "POST auth/otp-verify-for-crypto-email":
                    if (me.otp == null || me.otpEmail != call.form.GetValueOrDefault("email"))
                        return (404, new { success = false, msg = "The requested resource VerificationCheck was not found" });
                    if (me.otpChecks >= MaxOtpChecks)
                        return (429, new { success = false, msg = "Max check attempts reached" });
                    if (call.form.GetValueOrDefault("otp") != me.otp)
                        return ++me.otpChecks >= MaxOtpChecks ? (429, new { success = false, msg = "Max check attempts reached" })
                                                              : (400, new { success = false, msg = "Invalid otp" });
                    (me.email, me.otp) = (me.otpEmail, null);
                    return (200, new { success = true, msg = "Email verified" });
            }
            if (call.route.StartsWith("GET users/get-craft-cards/"))
            {
                int serie = int.Parse(call.last);
                return (200, new { data = me.crafted.Where(c => c.serie == serie).Select(c => new { id = c.id, UID = c.id + "A" + c.attack + "L" + c.life, attack = c.attack, life = c.life }) });
            }
            return null;
        }
    }
}
