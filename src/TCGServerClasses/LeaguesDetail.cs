/*
 * Holds league detail numbers as ASCII byte arrays. Each int property parses its array on get and
 * rewrites it from value.ToString() on set, so the values exist only as text bytes.
 */
using System;
using System.Text;
namespace TCGServerClasses;
[Serializable]
public class LeaguesDetail
{
	/// <summary>
	/// Each backing array starts as a single byte so that a getter has text to parse before its
	/// setter has ever run.
	/// </summary>
	private byte[] _id = new byte[1] { 48 };

	private byte[] _leagueId = new byte[1] { 48 };

	private byte[] _defaultPoint = new byte[1] { 48 };

	private byte[] _min = new byte[1] { 48 };

	private byte[] _max = new byte[1] { 48 };

	private byte[] _target = new byte[1] { 48 };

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

	public int defaultPoint
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_defaultPoint));
		}
		set
		{
			_defaultPoint = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int min
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_min));
		}
		set
		{
			_min = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	public int max
	{
		get
		{
			return int.Parse(Encoding.ASCII.GetString(_max));
		}
		set
		{
			_max = Encoding.ASCII.GetBytes(value.ToString());
		}
	}

	/// <summary>
	/// target is not parsed: the stored bytes come back as text, and any non-ASCII characters set
	/// here come back as '?'.
	/// </summary>
	public string target
	{
		get
		{
			return Encoding.ASCII.GetString(_target);
		}
		set
		{
			_target = Encoding.ASCII.GetBytes(value);
		}
	}
}
