/*
 * Builds the training result dialog from the session data in vhs_DataTraining.root and fills
 * fields inherited from vhs_DialogResultBase before base.CreateScreen draws them. It adds an
 * alignment reward when light and dark gains differ, totals the parameter gains, and maps the
 * clear rank to a board and message type. It then copies the five parameter values and bonuses,
 * picks an ability icon, and in the tutorial pushes the results into the data pool. The Ok button
 * closes the dialog and returns to the map.
 */
using UnityEngine;

using System;

/**
 * バトル影響度表示ウィンドウ
 */
public class vhs_DialogTrainingResult : vhs_DialogResultBase
{
	private	int		_clearRank;	// クリアランクの程度(0:普通 1:いまいち 2:成功)

	/// <summary>
	/// The parameter loop runs for this length minus six, so changing the entry count changes how
	/// many parameters are read.
	/// </summary>
	int[] _EFFECT_LIST = {0, 20, 1, 2, 3, 4, 5, 14, 13, 16, 99};

	/**
	 * ゲーム結果
	 */
	public override void CreateScreen(System.Action<string> listener = null)
	{
        //エフェクト情報
		_effectList = _EFFECT_LIST;// t_effects.txt TrainingResult参照

        //クリア報酬　パラメータ以外の報酬を追加
        int light_num = vhs_DataTraining.root.up_light;
        int dark_num = vhs_DataTraining.root.up_dark;
        // Net alignment is light minus dark: 3 light and 1 dark adds an entry of 2, and equal
        // values add nothing.
        int now_num = light_num - dark_num;
        if(now_num != 0)
        {
            AlignmentData alignment_data = new AlignmentData(1001, now_num);
            _alignment_list.Add(alignment_data);
        }

        //クリア報酬 パラメータの報酬を追加
        int[] param = vhs_DataTraining.root.up_param;
        for(int i=0; i<param.Length; i++)
        {
            // All gains in up_param are summed, whatever their count.
            _numClearedGem += param[i];
        }

        //ストレス
		_stress = vhs_DataTraining.root.stress;

		//表示データ
		staticdata.training data = vhs_DataTraining.root.data;
		//クリアランク
		_clearRank = vhs_DataTraining.root.effectInfo.clearrank;
		// Rank 1 and rank 2 swap board types 2 and 1, and any other rank, 0 included, falls back
		// to board 3 and message 0.
		switch (_clearRank)
		{
		case 1:
			_typeResultBoard = 2;
			_typeMessage = 1;
			break;
		case 2:
			_typeResultBoard = 1;
			_typeMessage = 2;
			break;
		default:
			_typeResultBoard = 3;
			_typeMessage = 0;
			break;
		}
		
		//パラメータ成長3.0
		for (int i = 0; i < _EFFECT_LIST.Length - 6; i++)
		{
			// With 11 entries the loop runs 11 - 6 = 5 times, and index i reads param_(i+1).
			int val = 0;
			int bonus = 0;
            puzzle_effect_params_t t_param = null;
			switch(i)
			{
				case 0:
					t_param = vhs_DataTraining.root.effectInfo.param_1;
					break;
				case 1:
					t_param = vhs_DataTraining.root.effectInfo.param_2;
					break;
				case 2:
					t_param = vhs_DataTraining.root.effectInfo.param_3;
					break;
                case 3:
					t_param = vhs_DataTraining.root.effectInfo.param_4;
					break;
                case 4:
					t_param = vhs_DataTraining.root.effectInfo.param_5;
					break;
			}
            // A missing param entry leaves value and bonus at 0.
            if(t_param != null)
            {
                val = t_param.value;
                bonus = t_param.bonus;
            }
			_gem_bonus_list[i] = val;
			_clear_bonus_list[i] = bonus;
			_param_list[i] = val + bonus;
		}
		//能力
		int[] abilities = vhs_DataTraining.root.startInfo.use_abilities;
		for (int i = 0; i < abilities.Length; ++i)
		{
			staticdata.battleability ability = vhs_DataPool.root.GetAbilityDataFromID(abilities[i]);
			if (ability == null)
			{
				continue;
			}
			for (int j = 0; j < ability.lessonbonus.Length; ++j)
			{
				if (ability.lessonbonus[j].num == 0)
				{
					continue;
				}
				// A later ability with a nonzero lesson bonus overwrites the icon, so the last
				// such ability wins.
				_abilityIconName = ability.abilityicon;
				break;
			}
		}
		//タイトル
		_title = vhs_DataTraining.root.data.name;
		// Labelの初期化
		_goLabelStress = transform.Find("Anchor/Panel_Label/Label_Stress").gameObject;
		_goLabelStress.SetActive(false);
		
		//トレーニング終了時チュートリアル
		if (vhs_Controller.root.tutorialController.CheckTutorial()) {
			// Only the first five values are sent, matching the five filled above.
			for(int i=0; i < 5; ++i) {
				vhs_DataPool.root.UpdateTutorialParam(i,_param_list[i]);
			}
			vhs_DataPool.root.UpdateFavorability(vhs_DataTraining.root.favorite);
			vhs_Controller.root.mainStatus.UpdateFace();
		}

		// The listener is dropped; ButtonClicked handles both buttons itself.
		base.CreateScreen(null);
	}

	/**
	 * ボタン押下
	 */
	protected override void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		case "Button_Ok":
			vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_TRAINING_RESULT);
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
			break;
		case "Button_Skip":
			// Skip only sets the flag.
			_isSkip = true;
			break;
        }
    }

}
