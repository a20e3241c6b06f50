/*
 * A single shared instance holding base, material and result data for jobs and equipment, plus a
 * limit-break flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_DataMerge {
	public static readonly vhs_DataMerge root = new vhs_DataMerge();
	public JobData _musumebase;
	public JobData _musumematerial;
	public JobData _musumeresult;
	public EquipData _equipbase;
	public List<EquipData> _equipmaterial;
	public EquipData _equipresult;
	
	public bool _limitbreak;


}
