/*
 * Multi-choice selector over a set of buttons that allows up to limit of them to be focused at
 * once. A click toggles a button; when already at the limit, the first other focused option is
 * unfocused to make room. Selected returns the focused options' names in array order.
 */
using UnityEngine;

namespace PelveVia.UI
{
	/// <summary>
	/// 选择器
	/// </summary>
	public class GC_UISelector : GC_UIWeiget
	{

		public GC_UIButton[] options;

		/// <summary>
		/// 最大选择数
		/// </summary>
		public int limit = 1;

		private int m_Choosed;

		private void Start()
		{

			int oLen = options.Length;
			for (int i = 0; i < oLen; i++)
			{
				options[i].ClickListener += Options_ClickListener;
			}
		}

		private void Options_ClickListener(GC_UIButton e)
		{

			//已点击 取消
			if (e.IsFocus)
			{
				e.IsFocus = false;
				e.ActiveSkin("normal");
				m_Choosed--;
			}
			else
			{
				//超出数目
				if (m_Choosed >= limit)
				{
					//遍历 取消一个已经选择的id
					for (int i = 0, isLen = options.Length; i < isLen; i++)
					{
						// Drops the first focused option in array order. For example, with limit 1
						// and A selected, clicking B unfocuses A and then focuses B.
						if (options[i].IsFocus && options[i] != (e))
						{
							options[i].IsFocus = false;
							options[i].ActiveSkin("normal");
							m_Choosed--;
							break;
						}
					}
				}
				e.IsFocus = true;
				e.ActiveSkin("focus");
				m_Choosed++;

			}


		}

		public string[] Selected
		{
			get
			{
				// Two passes: the first counts focused options to size the array exactly, the
				// second fills it in option order.
				int count = 0;
				int i = 0;
				int oLen = options.Length;
				for (int j = 0; j < oLen; j++)
				{
					if (options[j].IsFocus)
					{
						count++;
					}
				}
				string[] selected = new string[count];
				for (int j = 0; j < oLen; j++)
				{
					if (options[j].IsFocus)
					{
						selected[i] = options[j].name;
						i++;
					}
				}
				return selected;
			}
			// Only sets focus on matching names; it never clears other options.
			set
			{
				for (int i = 0, oLen = options.Length; i < oLen; i++)
				{
					for (int j = 0, sLen = value.Length; j < sLen; j++)
					{
						if (value[j] == options[i].name)
						{
							if (!options[i].IsFocus) m_Choosed++;
							options[i].IsFocus = true;
							options[i].ActiveSkin("focus");
						}
					}
				}
			}
		}
	}
}
