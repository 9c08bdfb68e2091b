/*
 * Shows a row of store items built from GC.Config.simpleItemStoreData and reacts to their events.
 * Start spawns one list item per config entry under container and subscribes to it. A Choose event
 * marks the chosen tag active in the shared config and raises "choose". A Buy event spends
 * diamonds or gold and purchases the item when the payment succeeds. Every event then runs
 * FormRefresh, which pushes the config entries back into the children by index.
 */
using UnityEngine;
using PelveVia.UI;
using PelveVia.Director;

namespace PelveVia.Store
{
    public class GC_UISimpleItemStore: GC_UIForm
    {       
        /// <summary>
        /// Subscribers receive the store, an action name and a message; here only "choose" is
        /// raised, with the chosen tag as the message.
        /// </summary>
        public delegate void EventHandler(GC_UISimpleItemStore e, string action, string msg);
        public const string TAG = "UI/Store/UI Simple Item Store";
        public event EventHandler EventListener;

        //================================================================================
        // ENTITY
        //--------------------------------------------------------------------------------

        public GC_UISimpleItemStoreLi liPrefab;
        public RectTransform container;

                
        
        //--------------------------------------------------------------------------------
        private void Start()
        {            
            Window.ActiveCloseBtn = true;
                                
            Vector2 position;
            int rowWidth = 290;
            var len = GC.Config.simpleItemStoreData.Length;
            for (int i = 0; i < len; i++)
            {             
                // set position
                position = Vector2.zero;
                // Centres the row on zero: with three entries the offset is 1 * 290, giving x =
                // -290, 0 and 290.
                position.x = i * rowWidth - (len - 1) / 2f * rowWidth;

                // create Li
                GC_UISimpleItemStoreLi li = Instantiate(liPrefab, position, default(Quaternion));
                // The anchored position is set directly, and SetParent with worldPositionStays
                // false keeps these local values under container.
                li.RT.anchoredPosition = position;
                li.T.SetParent(container, false);
                li.ItemData = GC.Config.simpleItemStoreData[i];
                li.EventListener += Li_EventListener;
            }
        }

        private void Li_EventListener(GC_UISimpleItemStoreLi e, SimpleItemStoreAction action)
        {
            if (action == SimpleItemStoreAction.Choose)                
            {
                var len = GC.Config.simpleItemStoreData.Length;
                for (int i = 0; i < len; i++)
                {
                    // Every entry is cleared before the tag test, so afterwards only entries
                    // sharing the chosen tag stay active.
                    GC.Config.simpleItemStoreData[i].isActive = false;
                    if (GC.Config.simpleItemStoreData[i].tag == e.ItemData.tag)
                    {                        
                        GC.Config.simpleItemStoreData[i].isActive = true;
                    }
                }

                if(EventListener != null)
                {
                    EventListener(this, "choose", e.ItemData.tag);
                }
            }
            else if(action == SimpleItemStoreAction.Buy)
            {
                // A positive diamond price takes precedence, so an item priced in both currencies
                // is charged diamonds only; with neither price positive nothing is bought.
                // Item_Purchase runs only when the consume call returns true.
                if (e.ItemData.diamond > 0)
                {
                    if(GC.Player.Data.PlayerProperty.DiamondConsume(e.ItemData.diamond))
                    {
                        GC.Player.Item_Purchase(e.ItemData);
                    }
                }
                else if (e.ItemData.gold > 0)
                {
                    if(GC.Player.Data.PlayerProperty.GoldConsume(e.ItemData.gold))
                    {
                        GC.Player.Item_Purchase(e.ItemData);
                    }
                }
            }

            // The refresh runs after either action, even when a purchase was refused.
            FormRefresh();
        }


        public string ActiveTag
        {
            get
            {
                // Yields the first active entry's tag, or an empty string when none is active.
                var activeTag = "";
                var len = GC.Config.simpleItemStoreData.Length;
                for (int i = 0; i < len; i++)
                {
                    if (GC.Config.simpleItemStoreData[i].isActive)
                    {
                        activeTag = GC.Config.simpleItemStoreData[i].tag;
                        break;
                    }
                }
                return activeTag;
            }

            set
            {
                // A value that matches no tag leaves every entry inactive.
                var len = GC.Config.simpleItemStoreData.Length;
                for (int i = 0; i < len; i++)
                {
                    if (GC.Config.simpleItemStoreData[i].tag == value)
                    {
                        GC.Config.simpleItemStoreData[i].isActive = true;
                    }
                    else
                    {
                        GC.Config.simpleItemStoreData[i].isActive = false;
                    }
                }

                FormRefresh();
            }
        }


        public override void FormRefresh()
        {
            var len = container.childCount;

            for (int i=0; i<len; i++)
            {
                // Child i is paired with config entry i, which relies on the child order created
                // in Start.
                container.GetChild(i).GetComponent<GC_UISimpleItemStoreLi>().ItemData = GC.Config.simpleItemStoreData[i];
            }

            base.FormRefresh();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public override void FormDel()
        {
            var len = container.childCount;
            for (int i = 0; i < len; i++)
            {
                container.GetChild(i).GetComponent<GC_UISimpleItemStoreLi>().Del();
            }

            base.FormDel();
        }        
    }
}
