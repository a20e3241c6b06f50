/*
 * Animates a sonar indicator. Once per second, Update lights 0, 1, 2, then all 3 of the _sonar
 * objects and wraps back to none.
 */
using UnityEngine;
public class vhs_NetworkIcon : MonoBehaviour
{
	public GameObject[]		_sonar;

	private	const float		_WAIT	= 1.0f;
	private float            _time;
	private int				_status;

	private void Update()
	{
		if (_sonar == null)
		{
			return;
		}

		float		time		= Time.time;
		// Skips frames until a full _WAIT second has passed since the last step.
		if (_time + _WAIT > time)
		{
			return;
		}
		_time					= time;

		switch (_status)
		{
		case 0:
			// _sonar needs at least three entries.
			_sonar[0].SetActive(false);
			_sonar[1].SetActive(false);
			_sonar[2].SetActive(false);
			break;
		case 1:
			_sonar[0].SetActive(true);
			_sonar[1].SetActive(false);
			_sonar[2].SetActive(false);
			break;
		case 2:
			_sonar[0].SetActive(true);
			_sonar[1].SetActive(true);
			_sonar[2].SetActive(false);
			break;
		case 3:
			_sonar[0].SetActive(true);
			_sonar[1].SetActive(true);
			_sonar[2].SetActive(true);
			break;
		}

		_status++;
		_status = _status % 4;
	}
}
