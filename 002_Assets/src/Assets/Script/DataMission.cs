/*
 * Holds the mission chosen for the detail dialog, with its state and last tab, in one shared
 * static instance.
 */
using UnityEngine;

public class vhs_DataMission {
    // ミッション詳細画面で使用
    public staticdata.mission data;
    public vhs_ScreenMission._MISSION_STATE state;

    // 前回表示していたタブの記憶
    public string lasttab = "Tab_01";

    public vhs_DataMission() {
        data = null;
    }

    public static readonly vhs_DataMission root = new vhs_DataMission();
}
