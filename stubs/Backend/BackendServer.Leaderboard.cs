// Stands in for the game's server: the leaderboard, battle log, top battles and tips endpoints, and the
// finished duels they list. Part of BackendServer.
using System.Collections.Generic;
using System.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        /// <summary>The tips users/random-tips picks from.</summary>
        public static readonly string[] Tips =
        {
            "Each league needs its own deck size: build a deck for the league you play in.",
            "Open the treasure box every day to claim your login bonus.",
            "A creature that attacks takes damage from the creature it attacks.",
            "Keep enough fuel for league matches: each league above Trial uses some per duel."
        };

        class Battle
        {
            public User player, opponent;
            public string status;
            public int seriesId;
        }

        readonly List<Battle> battleRecords = new List<Battle>();

        /// <summary>Another player, as if they had signed in and played up to this rating; returns their wallet.</summary>
        public string AddPlayer(string name, int rating)
        {
            lock (users)
            {
                var user = new User { id = users.Count + 1, device = "player-" + (users.Count + 1), name = name, rating = rating, wallet = NewToken(20) };
                users.Add(user);
                return user.wallet;
            }
        }

        /// <summary>A finished duel, as the game server reports it: status ("win", "lose", "draw") is the first player's.</summary>
        public void RecordBattle(string wallet, string opponentWallet, string status)
        {
            lock (users)
            {
                User player = users.First(u => u.wallet == wallet), opponent = users.First(u => u.wallet == opponentWallet);
                battleRecords.Add(new Battle { player = player, opponent = opponent, status = status, seriesId = player.seriesId });
                foreach (var (user, result) in new[] { (player, status), (opponent, Flip(status)) })
                {
                    user.battles++;
                    if (result == "win") user.wins++; else if (result == "lose") user.loses++; else user.draws++;
                }
            }
        }

        static string Flip(string status) => status == "win" ? "lose" : status == "lose" ? "win" : status;

        /// <summary>users/random-tips, which the loading screen asks without a token.</summary>
        object RandomTip() => new { success = true, data = new { tips = Tips[System.Random.Shared.Next(Tips.Length)] }, msg = "Random tip" };

        (int, object)? LeaderboardApi(Call call)
        {
            string[] parts = call.path.Split('/');
            if (!call.route.StartsWith("GET ")) return null;
            if (call.path.StartsWith("users/get-users-global-rank/"))
            {
                int page = int.Parse(parts[2]), size = int.Parse(parts[3]);
                var rows = users.OrderByDescending(u => u.rating).ThenBy(u => u.id).Skip((page - 1) * size).Take(size).Select(u => new
                {
                    rating = u.rating, rank = Rank(u), leagueId = LeagueIndex(u.rating) + 1, league = LeagueNames[LeagueIndex(u.rating)],
                    battles = u.battles, wins = u.wins, loose = u.loses, draw = u.draws, seasonId = 1, userId = u.id,
                    winningStreak = u.maxStreak, name = u.name, avatar = new { name = u.avatarName, index = u.avatarIndex }
                });
                return (200, new { success = true, data = new { count = users.Count, rows }, msg = "Global rank" });
            }
            if (call.path.StartsWith("users/v2/get-all-user-league-rank-by-league/"))
                return (200, RankList(users.Where(u => LeagueGroup(LeagueIndex(u.rating)) == int.Parse(call.last))));
            if (call.path.StartsWith("users/get-all-user-league-rank-by-series/"))
                return (200, RankList(users.Where(u => u.seriesId == int.Parse(call.last))));
            if (call.path.StartsWith("users/get-all-battles/"))
            {
                int series = int.Parse(call.last);
                var mine = battleRecords.Where(b => b.seriesId == series && (b.player == call.me || b.opponent == call.me))
                    .Select(b => b.player == call.me ? b : new Battle { player = b.opponent, opponent = b.player, status = Flip(b.status), seriesId = series });
                return (200, new { data = mine.Reverse().Select(BattleRow), msg = "Battles" });
            }
            if (call.path.StartsWith("users/top-battles/"))
            {
                int series = int.Parse(parts[2]), group = int.Parse(parts[3]);
                var top = battleRecords.Where(b => b.seriesId == series && new[] { b.player, b.opponent }.Any(u => LeagueGroup(LeagueIndex(u.rating)) == group))
                    .OrderByDescending(b => b.player.rating + b.opponent.rating).Take(10);
                return (200, new { data = top.Select(BattleRow), msg = "Top battles" });
            }
            return null;
        }

        object RankList(IEnumerable<User> list)
        {
            var rows = list.OrderByDescending(u => u.rating).ThenBy(u => u.id).Select(u => new
            {
                rating = u.rating, rank = Rank(u), leagueId = LeagueIndex(u.rating) + 1, battles = u.battles, wins = u.wins,
                loose = u.loses, draw = u.draws, seasonId = 1, userId = u.id, name = u.name, avatar = u.avatarName
            }).ToList();
            return new { data = new { count = rows.Count, rows }, msg = "League rank" };
        }

        object BattleRow(Battle b) => new { status = b.status, players = Side(b.player), oponents = Side(b.opponent), series = new { id = b.seriesId } };

        object Side(User u) => new { id = u.id, name = u.name, userLeagues = new[] { new { rating = u.rating, league = new { name = LeagueNames[LeagueIndex(u.rating)] } } } };
    }
}
