/*
 * Builds the 49-entry string array that says which graphic fills each slot of a mini character.
 * Each builder starts from empty strings, layers the job's parts and then equipment parts through
 * UpdateMiniCharaParts. That method reads a parts master row and, per slot, writes the graphic id
 * or "-". Later layers overwrite earlier ones, except that a "-" slot is never written again. The
 * builders differ only in input: costume objects, bare item ids, or the job's initial equipment.
 * The first two also add a tutorial part.
 */
using UnityEngine;

public class vhs_DataMiniChara
{
    public static readonly vhs_DataMiniChara root = new vhs_DataMiniChara();

    private const int TUTORIAL_JOB_ID = 9999;						// チュートリアル用の職業ID
    private const int TUTORIAL_PARTS_TYPE = 3;						// ミニチュートリアル盾娘のパーツタイプ
    private const int TUTORIAL_PARTS_ID = 3100012;					// ミニチュートリアル塔娘の盾の上げ下げID
    /// <summary>
    /// 49 matches the size of the arrays the builders allocate.
    /// </summary>
    public enum MINICHARA_ORDER { NUM = 49 }						// ミニキャラの組み立てパーツ数

    // 指定したミニキャラのパーツIDからcsvデータを取得する
    public staticdata.parts GetMiniCharaPartsFromID(int id)
    {
        // Linear scan that returns the first parts row with the given ID, or null.
        staticdata.parts[] sd = DATAPOOL.root.sd_parts;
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

    // 組み立てているミニキャラのパーツに指定したパーツIDを適用して組み立てパーツ文字列に反映させる
    public string[] UpdateMiniCharaParts(int partsid, int graid, string[] parts)
    {
        // partsid picks a parts master row, and graid is the value written into the slots it
        // marks; an unknown row returns the array unchanged.
        staticdata.parts sd = GetMiniCharaPartsFromID(partsid);
        if (sd == null || sd.gra == null)
        {
            return parts; 
        }

        // The loop runs over sd.gra, so parts must be at least that long.
        int graMax = sd.gra.Length;
        for (int i = 0; i < graMax; i++)
        {
            // A hidden slot stays hidden: once it holds "-", no later job or equipment layer can
            // fill it.
            if (parts[i] == "-")
            {
                continue;
            }

            // Flag 1 writes the graphic id, -1 hides the slot, and other values leave it alone;
            // flags [1, 0, -1] with graid 2001 on ["", "", ""] give ["2001", "", "-"].
            switch (sd.gra[i].parts)
            {
            case 1:
                parts[i] = graid.ToString();
                break;

            case -1:
                parts[i] = "-";
                break;
            }
        }
        return parts;
    }

    // 指定した職業ID、衣装IDを指定して組み立てているミニキャラの組み立て文字列を生成する
    public string[] GetMiniCharaPartsFromEquips(int jobid, avatar_costume_t[] costumes)
    {
        // Every slot starts as an empty string, so untouched slots read "" rather than null.
        string[] parts = new string[49];
        int parts_type = -1;
        int parts_id = -1;

        // ミニキャラを組み立てる文字列を初期化
        for (int i = 0; i < 49; i++)
        {
            parts[i] = string.Empty;
        }

        // 職業データからパーツ情報を読み出してミニキャラを組み立て
        staticdata.job job = vhs_DataPool.root.GetJobFromID( jobid );
        if (job != null && job.partstype != null)
        {
            int type_max = job.partstype.Length;
            for (int i = 0; i < type_max; i++)
            {
                // graID is read at the same index as partstype, so it must be at least as long.
                parts_type = job.partstype[i];
                parts_id = job.graID[i];
                parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
            }
        }

        // 装備アイテムからパーツ情報を読み出してミニキャラを組み立て
        if (costumes != null)
        {
            int max = costumes.Length;
            for (int i = 0; i < max; i++)
            {
                // A null slot or item_id 0 means nothing is equipped there.
                if (costumes[i] == null || costumes[i].item_id == 0)
                {
                    continue;
                }

                staticdata.equip equip = vhs_DataEquip.root.GetEquipDataFromID(costumes[i].item_id);
                if (equip == null)
                {
                    continue;
                }

                for (int j = 0; j < equip.partstype.Length; j++)
                {
                    // A zero parts type or graphic id counts as no part.
                    if (equip.partstype[j] == 0)
                    {
                        continue;
                    }
                    if (equip.graID[j] == 0)
                    {
                        continue;
                    }
                    parts_type = equip.partstype[j];
                    parts_id = equip.graID[j];
                    parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
                }
            }
        }

        // チュートリアル中はチュートリアルで使用している娘のパーツに下駄箱のパーツを組み込む
        if (vhs_DataPool.root.GetTutorialPhase() < 10)
        {
            // The tutorial part is applied last, over job and equipment, while the tutorial phase
            // is below 10, and only for the tutorial job.
            if (jobid == TUTORIAL_JOB_ID)
            {
                parts = UpdateMiniCharaParts( TUTORIAL_PARTS_TYPE, TUTORIAL_PARTS_ID, parts);
            }
        }

        return parts;
    }

    // 指定した職業ID、衣装ID配列を指定して組み立てているミニキャラの組み立て文字列を生成する
    public string[] GetMiniCharaPartsFromEquipIDs(int jobid, int[] costumeIDs)
    {
        // Same pipeline as GetMiniCharaPartsFromEquips, but it takes bare item ids, where 0 marks
        // an empty slot.
        string[] parts = new string[49];
        int parts_type = -1;
        int parts_id = -1;

        // ミニキャラを組み立てる文字列を初期化
        for (int i = 0; i < 49; i++)
        {
            parts[i] = string.Empty;
        }

        // 職業データからパーツ情報を読み出してミニキャラを組み立て
        staticdata.job job = vhs_DataPool.root.GetJobFromID(jobid);
        if (job != null && job.partstype != null)
        {
            int type_max = job.partstype.Length;
            for (int i = 0; i < type_max; i++)
            {
                parts_type = job.partstype[i];
                parts_id = job.graID[i];
                parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
            }
        }

        // 装備アイテムからパーツ情報を読み出してミニキャラを組み立て
        if (costumeIDs != null)
        {
            int max = costumeIDs.Length;
            for (int i = 0; i < max; i++)
            {
                if (costumeIDs[i] == 0)
                {
                    continue;
                }

                staticdata.equip equip = vhs_DataEquip.root.GetEquipDataFromID(costumeIDs[i]);
                if (equip == null)
                {
                    continue;
                }

                for (int j = 0; j < equip.partstype.Length; j++)
                {
                    if (equip.partstype[j] == 0)
                    {
                        continue;
                    }
                    if (equip.graID[j] == 0)
                    {
                        continue;
                    }
                    parts_type = equip.partstype[j];
                    parts_id = equip.graID[j];
                    parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
                }
            }
        }

        // チュートリアル中はチュートリアルで使用している娘のパーツに下駄箱のパーツを組み込む
        if (vhs_DataPool.root.GetTutorialPhase() < 10)
        {
            if (jobid == TUTORIAL_JOB_ID)
            {
                parts = UpdateMiniCharaParts(TUTORIAL_PARTS_TYPE, TUTORIAL_PARTS_ID, parts);
            }
        }

        return parts;
    }

    // 指定した職業IDを指定して組み立てているミニキャラの組み立て文字列を生成する(初期装備)
    public string[] GetMiniCharaDefaultPartsFromJob(int jobid)
    {
        // Builds from the job's parts plus its single initial equipment, and adds no tutorial
        // part.
        string[] parts = new string[49];
        int parts_type = -1;
        int parts_id = -1;

        // ミニキャラを組み立てる文字列を初期化
        for (int i = 0; i < 49; i++)
        {
            parts[i] = string.Empty;
        }

        // 職業データからパーツ情報を読み出してミニキャラを組み立て
        staticdata.job job = vhs_DataPool.root.GetJobFromID(jobid);
        if (job != null && job.partstype != null)
        {
            int type_max = job.partstype.Length;
            for (int i = 0; i < type_max; i++)
            {
                parts_type = job.partstype[i];
                parts_id = job.graID[i];
                parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
            }
        }

        // 初期装備があれば初期装備を設定する
        if (job != null)
        {
            int equipid = job.equipid;
            // equipid 0 means the job has no initial equipment.
            if (equipid != 0)
            {
                staticdata.equip equip = vhs_DataEquip.root.GetEquipDataFromID(equipid);
                if (equip != null)
                {
                    for (int j = 0; j < equip.partstype.Length; j++)
                    {
                        if (equip.partstype[j] == 0)
                        {
                            continue;
                        }
                        if (equip.graID[j] == 0)
                        {
                            continue;
                        }
                        parts_type = equip.partstype[j];
                        parts_id = equip.graID[j];
                        parts = UpdateMiniCharaParts(parts_type, parts_id, parts);
                    }
                }
            }
        }

        return parts;
    }

    public string[] GetMiniCharaPartsFromMusume(musume_t musumeparam)
    {
        // musumeparam must not be null, since its fields are read directly.
        int jobid = musumeparam.job_id;
        avatar_costume_t[] costumes = musumeparam.avatar_costume;

        return GetMiniCharaPartsFromEquips(jobid, costumes);
    }
}
