/*
 * Plain holders for comparison data about characters, equipment and slots; each constructor sets
 * every field to zero, so a freshly made instance reads as index 0 with all values 0.
 */
using UnityEngine;

public class CompareMusumeData
{
	public int index;
	
	public int compareParam;
	public int jobGrade;
	public int battleAbility;
	public int jobStamp;
	
	public CompareMusumeData()
	{
		index				= 0;
		compareParam		= 0;
		jobGrade			= 0;
		battleAbility		= 0;
		jobStamp			= 0;
	}	
}

public class CompareEquipData
{
	public int index;
	
	public int special;
	public int compareParam;
	public int equipGrade;
	public int battleAbility;
	public int equipStamp;
	
	public CompareEquipData()
	{
		index				= 0;
		special				= 0;
		compareParam		= 0;
		equipGrade			= 0;
		battleAbility		= 0;
		equipStamp			= 0;
	}	
}

/// <summary>
/// Groups a leader slot, a comparison type and an index, all zero until assigned.
/// </summary>
public class CompareSlotData
{
	public int leaderSlot;
	public int compareType;
	public int index;
	
	public CompareSlotData()
	{
		leaderSlot				= 0;
		compareType				= 0;
		index					= 0;
	}	
}
