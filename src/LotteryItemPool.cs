/*
 * Keeps spare GameObjects in one list per ItemType, so items are reused by popping and pushing
 * instead of being made again. InitPool must run first, because PopItem and PushItem index allPool
 * directly and throw KeyNotFoundException for a type that has no list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LotteryItemPool : MonoBehaviour {

    public enum ItemType    //游戏对象类型
    {
        D4_D3_D2 = 1,   //4D3D2D
        COLOK_JITU2,    //Colok jitu 2
        COLOK_BEBAS,    //Colok bebas	
        COLOK_BEBAS_2D, //Colok bebas 2d
        COLOK_NAGA,     //Colok Naga
        SHIO,           //Shio
        TENGAH_TEPI,    //Tengah Tepi
        DASAR,          //dasar
        D5050,          //5050  
        SILANG_HOMO,    //Silang Homo
        KEMBANG_KEMPIS, //kembang Kempis
        KOMBINASI,      //Kombinasi 
        Money,
        Title,

    }

    public Dictionary<ItemType, List<GameObject>> allPool = new Dictionary<ItemType, List<GameObject>>();
    private List<GameObject> tPool;
    public void InitPool()
    {
        // Clearing first lets InitPool run again without Add throwing on a key that is already
        // present.
        allPool.Clear();
        foreach (ItemType item in Enum.GetValues(typeof(ItemType)))
        {
            tPool = new List<GameObject>();
            allPool.Add(item, tPool);
        }
    }

    void Start () {
	
	}

    public GameObject PopItem(ItemType type)
    {
        GameObject go = null;
        // An empty list gives null, which the caller has to handle.
        if (allPool[type].Count > 0)
        {
            go = allPool[type][0];
            allPool[type].RemoveAt(0);
        }

        return go;
    }

    void Update () {
	
	}


    /// <summary>
    /// Empties each list but keeps the keys, so PopItem and PushItem still work afterwards.
    /// </summary>
    public void ClearPool()
    {
        foreach (List<GameObject> list in allPool.Values)
        {
            list.Clear();
        }
    }

    public void PushItem(GameObject go, ItemType type)
    {
        allPool[type].Add(go);
    }

}
