/*
 * Holds the maintenance message that vhs_DialogMaintenance puts in its label.
 */
using UnityEngine;

public class vhs_DataMaintenance  
{
	public static string maintenancemessage = string.Empty;
}
