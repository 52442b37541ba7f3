using System;

public class SaveGameData 
{
	public int star;
	public int hint;
	public int allHint;

	public DateTime refreshTime;
	public int hintRefillTime;
	public int allHintRefillTime;

	public SaveGameData() { }
}
