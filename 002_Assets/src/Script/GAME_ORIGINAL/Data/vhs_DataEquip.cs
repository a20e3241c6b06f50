/*
 * Turns equipment master data and a character's equipped costumes into stat bonuses and
 * level/experience values. GetMusumeEquipParams copies a character's equipped slots into a fixed
 * six-slot array. CalcEquipsParams sums CalcEquipParams over the filled slots. CalcEquipParams
 * resolves each item through GetEquipDataFromID and scales its base values by the level rise rate
 * and a job factor. Every level lookup scans DATAPOOL.root.sd_equiplevel and picks a column of the
 * row's arrays by growth table.
 */
using UnityEngine;

public class vhs_DataEquip
{
    public static readonly vhs_DataEquip root = new vhs_DataEquip();

    public vhs_DataEquip()
    {
    }

    // サーバーから取得した装備情報を返す
    public costume_t[] GetEquipParams()
    {
        return DATAPOOL.root.userdata.costume;
    }

    // 指定した娘が装備している装備情報をサーバーから取得した装備情報から取得する
    public avatar_costume_t[] GetMusumeEquipParams( string musume_unique )
    {
        // Six slots are always returned, and unfilled ones stay default objects; avatar_costume is
        // copied index for index, so it must hold no more than six entries.
        avatar_costume_t[] result = new avatar_costume_t[6];
        for( int i=0; i<6; i++ )
        {
            result[i] = new avatar_costume_t();
        }
        // An unknown unique id or a missing costume list leaves all six slots blank.
        musume_t param = vhs_DataPool.root.GetMusumeFromMusumeUniqueID( musume_unique );
        if( param != null && param.avatar_costume != null )
        {
            int max = param.avatar_costume.Length;
            for( int i=0; i<max; i++ )
            {
                // Copying the fields one by one gives the result its own objects instead of
                // sharing the character's.
                result[i].item_id = param.avatar_costume[i].item_id;
                result[i].costume_unique = param.avatar_costume[i].costume_unique;
                result[i].level = param.avatar_costume[i].level;
                result[i].ability = param.avatar_costume[i].ability;
            }
        }
        return result;
    }

    // マスターデータから装備情報を取得する
    public staticdata.equip GetEquipDataFromID(int id)
    {
        // Linear scan that returns the first row whose ID matches, or null.
        staticdata.equip[] sd = DATAPOOL.root.sd_equip;
        int max = sd.Length;
        for (int i = 0; i < max; i++)
        {
            if (sd[i].ID == id)
            {
                return sd[i];
            }
        }
        return null;
    }

    // 指定した装備のパラメータ補正値を算出する
    // 装備アイテム情報、レベル、適性職業 
    public int[] CalcEquipParams(staticdata.equip edata, int level = 1, int jobtype = -1)
    {
        // Five stat slots; null equipment returns all zeros.
        int[] param = new int[5];
        param[0] = 0;
        param[1] = 0;
        param[2] = 0;
        param[3] = 0;
        param[4] = 0;

        if (edata == null)
        {
            return param;
        }
        // The growth table selects the column used in the sd_equiplevel rise-rate and exp arrays.
        int growth = edata.growthtable;

        // 装備強化補正を算出
        float rate = GetEquipRateFromLevel(level, growth);

        // 適性職業では装備性能はレベルの値の1.2倍が適用される
        float jobAdjust = 1.0f;
        // The loop does not break, and any matching entry sets the factor to 1.2; the default
        // jobtype of -1 matches only if the table holds -1.
        for (int i = 0; i < edata.recommend_job.Length; i++)
        {
            if (edata.recommend_job[i] == jobtype)
            {
                jobAdjust = 1.2f;
            }
        }

        // 初期値 + 種類分を算出
        for (int i = 0; i < edata.add.Length; i++)
        {
            if (edata.add == null)
            {
                break;
            }
            // A null entry ends the list, and the remaining stat slots stay 0; add must hold at
            // most five entries to fit param.
            if (edata.add[i] == null)
            {
                break;
            }
            // With num 50 and rate 10, the value is 50 × 1.1 = 55, or 66 with a matched job; the
            // int cast truncates any fraction.
            float calc = edata.add[i].num * (1.0f + rate / 100.0f) * jobAdjust;
            param[i] = (int)calc;
        }
        return param;
    }

    // 指定した装備一式のパラメータ補正値を算出する
    // 装備アイテム情報、レベル、適性職業 
    public int[] CalcEquipsParams(avatar_costume_t[] eparams, int jobtype = -1)
    {
        int[] ret = new int[5];
        if (eparams == null)
        {
            return ret;
        }
        int max = eparams.Length;
        for (int e = 0; e < max; e++)
        {
            // A null slot or item_id 0 is empty; ids missing from master data are skipped below.
            if (eparams[e] == null || eparams[e].item_id == 0)
            {
                continue;
            }

            int id = eparams[e].item_id;
            int level = eparams[e].level;

            staticdata.equip equip = GetEquipDataFromID(id);
            if (equip == null)
            {
                continue;
            }

            int[] param = CalcEquipParams(equip, level, jobtype);
            // Bonuses add up per stat across all equipped items.
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] += param[i];
            }
        }

        return ret;
    }

    // 装備のレベルアップに必要な経験値をマスターデータから取得
    public int GetEquipExpFromLevel(int level, int growthtable)
    {
        staticdata.equiplevel[] equiplevel = DATAPOOL.root.sd_equiplevel;
        int equiplevel_max = equiplevel.Length;
        for (int i = 0; i < equiplevel_max; i++)
        {
            if (equiplevel[i].ID == level)
            {
                // Reads the exp column for the growth table from the first row whose ID equals the
                // level; a level missing from the table yields 0.
                return equiplevel[i].exp[growthtable];
            }
        }
        return 0;
    }

    // 装備強化補正をマスターデータから取得
    public int GetEquipRateFromLevel(int level, int growthtable)
    {
        staticdata.equiplevel[] equiplevel = DATAPOOL.root.sd_equiplevel;
        int equiplevel_max = equiplevel.Length;
        for (int i = 0; i < equiplevel_max; i++)
        {
            if (equiplevel[i].ID == level)
            {
                // The returned value is a percentage, and CalcEquipParams applies it as (1 + rate
                // / 100).
                return equiplevel[i].riserate[growthtable];
            }
        }
        return 0;
    }

    // 経験値からレベルを取得
    public int GetEquipLevelFromExp(int exp, int growthtable)
    {
        int result = 1;                 // 結果
        int calc = -1;                 // レベルアップに必要な経験値

        staticdata.equiplevel[] equiplevel = DATAPOOL.root.sd_equiplevel;
        int equiplevel_max = equiplevel.Length;
        // Rows must be in ascending exp order. The result is the ID of the last row whose
        // threshold is ≤ exp. With thresholds 0, 100 and 250 for IDs 1 to 3, exp 180 gives 2, and
        // exp below the first threshold stays 1.
        for (int i = 0; i < equiplevel_max; i++)
        {
            if (exp < equiplevel[i].exp[growthtable])
            {
                break;
            }
            result = equiplevel[i].ID;
        }
        return result;
    }
}
