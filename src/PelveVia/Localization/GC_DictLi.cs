/*
 * Parses one tab-separated line into a tag and a title; lines with fewer than two fields leave
 * both unchanged.
 */
using System;
using UnityEngine;

namespace PelveVia.Localization
{
    public class GC_DictLi
    {
        public string tag = "";
        public string title = "";

        public void Init(string k)
        {
	        string[] strs = k.Split('\t');

			if (strs.Length>1)
			{
				tag = strs[0];
				title = strs[1];
			}
		}

    }
}
