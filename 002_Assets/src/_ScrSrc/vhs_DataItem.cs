/*
 * Shared holder pairing one item record with a count, both starting empty.
 */
using UnityEngine;


public class vhs_DataItem
{
	public static readonly vhs_DataItem root = new vhs_DataItem();

	public staticdata.item	data;
	public int				num;
	
	public vhs_DataItem()
	{
		data	= null;
		num		= 0;
	}
}
