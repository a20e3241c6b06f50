/*
 * Screen class that adds nothing to the behaviour of vhs_ScreenBase.
 */
using UnityEngine;

public class vhs_ScreenFormationMenu : vhs_ScreenBase
{

}
