/*
 * A serializable ranking entry: an index plus an identifying tag.
 */
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


[System.Serializable]
public class GC_RankingData
{
    [Header("用于gcool排行榜")]
    public int rankIndex;

    [Header("唯一标识符")]
    public string tag = "";
}
