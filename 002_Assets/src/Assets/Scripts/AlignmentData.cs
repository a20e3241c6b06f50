using UnityEngine;

/// <summary>
/// Pairs an alignment ID with its value; both fields are public and mutable.
/// </summary>
public class AlignmentData
{
	public AlignmentData(int id, int value)
	{
		_id = id;
		_value = value;
	}
	
	public int _id;				//Alignment : アライメント値ID (同時にAlignment1の並び順)
	public int _value;			//A : アライメント値
}
