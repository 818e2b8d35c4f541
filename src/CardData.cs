/*
 * Serializable plain data holder with forty integer fields, eight numbered slots for each of five
 * element names (Metal, Water, Wood, Fire, Earth). It has no methods, so any meaning of the
 * numbers lives in the code that fills or reads it.
 */
using System;
[Serializable]
public class CardData
{
	public int Metal_1;

	public int Metal_2;

	public int Metal_3;

	public int Metal_4;

	public int Metal_5;

	public int Metal_6;

	public int Metal_7;

	public int Metal_8;

	public int Water_1;

	public int Water_2;

	public int Water_3;

	public int Water_4;

	public int Water_5;

	public int Water_6;

	public int Water_7;

	public int Water_8;

	public int Wood_1;

	public int Wood_2;

	public int Wood_3;

	public int Wood_4;

	public int Wood_5;

	public int Wood_6;

	public int Wood_7;

	public int Wood_8;

	public int Fire_1;

	public int Fire_2;

	public int Fire_3;

	public int Fire_4;

	public int Fire_5;

	public int Fire_6;

	public int Fire_7;

	public int Fire_8;

	public int Earth_1;

	public int Earth_2;

	public int Earth_3;

	public int Earth_4;

	public int Earth_5;

	public int Earth_6;

	public int Earth_7;

	public int Earth_8;
}
