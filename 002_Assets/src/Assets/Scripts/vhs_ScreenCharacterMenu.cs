/*
 * Screen class with no members of its own, so all its behaviour comes from vhs_ScreenBase.
 */
using UnityEngine;

public class vhs_ScreenCharacterMenu : vhs_ScreenBase
{
}
