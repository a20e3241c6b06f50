/*
 * Shows a count from 1 to 99 as one or two digit sprites over a background sized to the digit
 * count. Callers run initialization first to find the Bg, Num00 and Num10 children, then
 * SetActivity(true), then UpdateBadge. The _isActivity flag they share keeps UpdateBadge hiding
 * everything until SetActivity(true) has run. A count of zero turns the flag off again.
 */
using UnityEngine;

public class vhs_NumberBadge : MonoBehaviour
{
    private const int _MAX_NUM = 99;

    private bool _isActivity = false;

    private GameObject _partsBadgeBg;

    private GameObject _numBadge00;

    private GameObject _numBadge10;


    public void initialization(){
        _partsBadgeBg = this.transform.Find("Bg").gameObject;
        _numBadge00 = this.transform.Find("Num00").gameObject;
        _numBadge10 = this.transform.Find("Num10").gameObject;
    }

    public void UpdateBadge(int num)
    {
        if (num > _MAX_NUM)
            num = _MAX_NUM;

        // Once a zero count has hidden the badge, later non-zero counts stay hidden until
        // SetActivity(true) is called again.
        if (num == 0 || _isActivity == false)
        {
            SetActivity(false);
            return;
        }

        SetActivity(true);

        // SetActivity(true) above has already activated Num00, so this branch only needs to hide
        // the tens digit.
        if (num < 10)
        {
            _numBadge10.SetActive(false);

            _partsBadgeBg.transform.localScale = new Vector3(38, 37, 1);

            _numBadge00.transform.localPosition = new Vector3(0, 1, 0);

            _numBadge00.GetComponent<UISprite>().spriteName = "num_badge_" + num.ToString();
        }
        else
        {
            // For 57, num1 is 7, the ones digit drawn by Num00 at x 8, and num2 is 5, the tens
            // digit drawn by Num10 at x -7. The background widens from 38 to 53 to fit both.
            int num1 = num % 10;

            int num2 = num / 10;

            _numBadge00.SetActive(true);

            _numBadge10.SetActive(true);

            _partsBadgeBg.transform.localScale = new Vector3(53, 37, 1);

            _numBadge00.transform.localPosition = new Vector3(8, 1, 0);

            _numBadge10.transform.localPosition = new Vector3(-7, 1, 0);

            _numBadge00.GetComponent<UISprite>().spriteName = "num_badge_" + num1.ToString();

            _numBadge10.GetComponent<UISprite>().spriteName = "num_badge_" + num2.ToString();
        }
    }

    public void SetActivity(bool isActivity)
    {
        _isActivity = isActivity;

        _partsBadgeBg.SetActive(_isActivity);
        _numBadge00.SetActive(_isActivity);
        _numBadge10.SetActive(_isActivity);
    }
}
