/*
 * Sets up one map building button from its building data. A bonus badge is shown only when the
 * bonus lookup returns an entry, and its title sprite depends on the bonus type. Building ID 101
 * hides the level display and stops there. Every other building shows either the max marker or its
 * level number, together with a progress gauge.
 */
using UnityEngine;

public class vhs_Building : MonoBehaviour {

    public GameObject _level = null;
    public GameObject _gauge = null;
    public GameObject _number = null;
    public GameObject _max = null;

    public GameObject _bonus = null;
    public GameObject _bonustitle = null;
    public GameObject _bonusrate = null;

    public vhs_Building()
    {
    }

    public void Initialize(BuildingData buildingdata)
    {
        BonusBuildingData bonusdata = vhs_DataArbeit.root.GetBonusBuilding(buildingdata._data.ID);
        if(bonusdata != null)
        {
            _bonus.SetActive(true);
            _bonustitle.GetComponent<UISprite>().spriteName = bonusdata._type == 1 ? "font_map_acquisition" : "font_map_drops" ;
        }
        else
        {
            _bonus.SetActive(false);
        }

        if(buildingdata._data.ID == 101)
        {
            _level.SetActive(false);
            return;
        }

        // Equal lower and upper bounds mean the max marker and a full gauge. Otherwise the gauge
        // is the fraction of the way from expS to expT. For example, exp 150 with bounds 100 and
        // 200 gives (150-100)/(200-100) = 0.5.
        if(buildingdata._expS == buildingdata._expT)
        {
            _max.SetActive(true);
            _number.SetActive(false);
            _gauge.GetComponent<UISlider>().sliderValue = 1.0f;
        }
        else
        {
            _max.SetActive(false);
            _number.SetActive(true);
            _number.GetComponent<vhs_Number>().UpdateNumber(buildingdata._level.ToString(), vhs_Number.NumberColor.BASECOLOR);
            _gauge.GetComponent<UISlider>().sliderValue = (float)(buildingdata._exp - buildingdata._expS) / (float)(buildingdata._expT - buildingdata._expS);
        }
    }
}
