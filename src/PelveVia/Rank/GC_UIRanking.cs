/*
 * Shows one page of the first configured ranking. Awake sets ten rows per page and requests again
 * whenever the page changes, and FormRefresh asks for the current page. Request posts rankIndex,
 * page and size to the score.getRankingData API. The answer's handler unsubscribes itself, drops
 * errors and a destroyed form, parses the JSON and passes it to Show, which rebuilds the rows and
 * then the pager.
 */
using UnityEngine;
using PelveVia.UI;
using PelveVia.WebRequest;

namespace PelveVia.Rank
{
    /// <summary>
    /// The online ranking form: asks the server for one page of GC.Config.ranking[0] and shows its rows, with page dots over totalCount.
    /// </summary>
    public class GC_UIRanking : GC_UIForm
    {
        public const string TAG = "UI/Ranking/UI Ranking";

        public GC_UIRankingLi liPrefab;
        public RectTransform container;
        public GC_UIPage page;

        public override void Awake()
        {
            base.Awake();
            page.Row = 1;
            page.Line = 10;
            page.PageChangeListener += e => Request();
        }

        private void Start()
        {
            Window.ActiveCloseBtn = true;
        }

        public override void FormRefresh()
        {
            Request();
        }

        //请求当前页
        private void Request()
        {
            PelveViaAPIData api = PelveViaServiceAPI.Instance.GetAPI("score.getRankingData");

            PelveViaServiceAPI_BaseForm form = new PelveViaServiceAPI_BaseForm();
            form.AddField("rankIndex", GC.Config.ranking[0].rankIndex.ToString());
            form.AddField("page", page.Page.ToString());
            // Size is Row times Line, 1 x 10 = 10 rows per page.
            form.AddField("size", (page.Row * page.Line).ToString());

            GC_TextWebRequestHelper helper = GC.WebRequest.GetPostHelper();
            // A new helper is taken for each request, and the handler removes itself on the first
            // answer, so each request reaches Show at most once.
            helper.RequestFinishListener += Request_RequestFinishListener;
            GC.WebRequest.Post(api.finalURL, helper, form.Form);
        }

        private void Request_RequestFinishListener(WebRequestHelper e)
        {
            e.RequestFinishListener -= Request_RequestFinishListener;

            // The form may have been closed while the request was under way.
            if (this == null || e.IsError)
                return;

            PelveViaServiceAPI_BaseJSON baseJson = new PelveViaServiceAPI_BaseJSON(((GC_TextWebRequestHelper)e).text);
            if (!baseJson.IsError)
            {
                Show(JsonUtility.FromJson<RankingData>(baseJson.data));
            }
        }

        //显示一页
        private void Show(RankingData data)
        {
            Global.DelAllChild(container);

            // Rows stack downward 62 units apart: the third row (i = 2) sits at y = -124.
            float itemHeight = 62;
            for (int i = 0; i < data.list.Length; i++)
            {
                GC_UIRankingLi li = Instantiate(liPrefab);
                li.T.SetParent(container, false);
                li.RT.anchoredPosition = new Vector2(0, -itemHeight * i);
                li.Init(data.list[i]);
                // myRanking may be null; otherwise the row with the same accountId gets ApplySkin.
                if (data.myRanking != null && data.list[i].accountId == data.myRanking.accountId)
                {
                    li.ApplySkin();
                }
            }

            page.Init(data.totalCount);
        }
    }
}
