/*
 * Holds one shared array of five card ids; the setter replaces the whole array reference.
 */
using UnityEngine;


public class vhs_DataCardGame
{
	public static readonly vhs_DataCardGame root = new vhs_DataCardGame();
	
	private int[]	_use_id_list;

	//***************************
	public vhs_DataCardGame()
	{
		_use_id_list	= new int[5];
	}

	public int[] use_id_list
	{
		get {return _use_id_list;}
		set {_use_id_list = value;}
	}
}
