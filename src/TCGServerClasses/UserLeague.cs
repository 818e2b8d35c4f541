/*
 * Keeps one user's standing in a league as public ASCII byte arrays, with int properties that
 * convert on every access. A get decodes the bytes and runs int.Parse on them, and a set stores
 * value.ToString() as bytes. Because the arrays are public, writing them directly bypasses the
 * setters. A getter throws FormatException if its bytes are not a valid integer. The nested League
 * is a plain reference with no conversion.
 */
using System;
using System.Text;
namespace TCGServerClasses;
[Serializable]
public class UserLeague
{
	/// <summary>
	/// Each array starts as a single byte so every getter can parse before its setter has run.
	/// </summary>
	public byte[] _id = new byte[1] { 48 };

	public byte[] _userId = new byte[1] { 48 };

	public byte[] _leagueId = new byte[1] { 48 };

	public byte[] _seriesId = new byte[1] { 48 };

	public byte[] _rating = new byte[1] { 48 };

	public byte[] _battles = new byte[1] { 48 };

	public byte[] _wins = new byte[1] { 48 };

	public byte[] _loose = new byte[1] { 48 };

	public byte[] _draw = new byte[1] { 48 };

	public byte[] _maxStreak = new byte[1] { 48 };

	public byte[] _rewards = new byte[1] { 48 };

	public byte[] _rankByLeague = new byte[1] { 48 };

	public byte[] _rankBySeries = new byte[1] { 48 };

	/// <summary>
	/// league is the only field here that is not stored as text bytes.
	/// </summary>
	public League league;

	/// <summary>
	/// For example, setting id = 42 stores the bytes of "42", and reading id decodes "42" and
	/// returns 42. Negative values also round-trip, because ToString writes a leading minus that
	/// int.Parse accepts.
	/// </summary>
	public int id
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_id));
		}
		set
		{
			_id = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int userId
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_userId));
		}
		set
		{
			_userId = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int leagueId
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_leagueId));
		}
		set
		{
			_leagueId = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int seriesId
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_seriesId));
		}
		set
		{
			_seriesId = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int rating
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_rating));
		}
		set
		{
			_rating = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int battles
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_battles));
		}
		set
		{
			_battles = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int wins
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_wins));
		}
		set
		{
			_wins = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int loose
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_loose));
		}
		set
		{
			_loose = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int draw
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_draw));
		}
		set
		{
			_draw = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int maxStreak
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_maxStreak));
		}
		set
		{
			_maxStreak = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int rewards
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_rewards));
		}
		set
		{
			_rewards = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int rankByLeague
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_rankByLeague));
		}
		set
		{
			_rankByLeague = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int rankBySeries
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_rankBySeries));
		}
		set
		{
			_rankBySeries = Encoding.ASCII.GetBytes(value.ToString());
		}
	}
}
