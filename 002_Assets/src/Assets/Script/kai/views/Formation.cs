/*
 * Holds the shared formation selection and draws one formation row. vhs_DataFormation.root is a
 * single static instance holding the current formation index, a select index and the formation id
 * table. vhs_Formation.Initialize takes a FormationParam of parallel arrays indexed by member
 * position and builds five job icons and five number displays from it.
 */
using UnityEngine;

public class vhs_DataFormation
{
	/// <summary>
	/// Parallel arrays where entry i of each describes the member in position i; Initialize reads
	/// five entries of _musumeids, _musumesjob and _musumesparam.
	/// </summary>
	public class FormationParam
	{
		public string[] _musumeids;		//unique
		public musume_t[] _musumes;
		public staticdata.job[] _musumesjob;
		public int[] _musumesparam;

		public FormationParam(string[] musumeids, musume_t[] musumes, staticdata.job[] musumejob, int[] musumesparam)
		{
			_musumeids = musumeids;
			_musumes = musumes;
			_musumesjob = musumejob;
			_musumesparam = musumesparam;
		}
	};

	public int formationindex;
	public int selectindex;
	public string[][] formation;

	/* ---------------------------------- */
	/*               Instance             */
	/* ---------------------------------- */
	public static readonly vhs_DataFormation root = new vhs_DataFormation();
}

public class vhs_Formation : MonoBehaviour
{
	private const int _MAX_MEMBER_NUM = 5;
	private const string _ICON_LABEL = "BUTTON_ICON_";

	public GameObject _iconimage;
	private vhs_IconImage[] _icons;	

	public void Initialize(int index, vhs_DataFormation.FormationParam form)
	{
		//icon
		_icons = new vhs_IconImage[_MAX_MEMBER_NUM];
		for(int i = 0; i < _MAX_MEMBER_NUM; i++)
		{
			// Each icon is added under a child named "Icon_0" to "Icon_4" and renamed
			// "BUTTON_ICON_00" to "BUTTON_ICON_04".
			GameObject icon = gameObject.transform.Find("Icon_" + i.ToString()).gameObject;
			GameObject image = NGUITools.AddChild(icon,_iconimage);
			NGUITools.SetLayer(image, icon.layer);
			image.name = _ICON_LABEL + i.ToString("D2");
			_icons[i] = image.GetComponent<vhs_IconImage>();
            _icons[i].Initialize (vhs_IconImage.TYPE.JOB);
			// An empty id leaves the icon without a job image.
			if (form._musumeids[i] != string.Empty) {
				_icons[i].SetImage(form._musumesjob[i].jobicon, 0);
			}
			// The icon in position 0 is always disabled as a button.
			if(i == 0)
			{
				_icons[i].SetButtonDisabled();
			}
		}

		//Numbers
		vhs_Number[] nums = new vhs_Number[5]{
			transform.Find("Params/Numbers_Param0").gameObject.GetComponent<vhs_Number>(),
			transform.Find("Params/Numbers_Param1").gameObject.GetComponent<vhs_Number>(),
			transform.Find("Params/Numbers_Param2").gameObject.GetComponent<vhs_Number>(),
			transform.Find("Params/Numbers_Param3").gameObject.GetComponent<vhs_Number>(),
			transform.Find("Params/Numbers_Param4").gameObject.GetComponent<vhs_Number>(),
		};
		// Each of the five number displays shows the matching entry of _musumesparam in the base
		// colour.
		for(int i = 0; i < _MAX_MEMBER_NUM; i++)
		{
			nums [i].UpdateNumber (form._musumesparam[i].ToString (), vhs_Number.NumberColor.BASECOLOR);
		}
	}
}
