using UnityEngine.U2D;

using UnityEngine;

namespace PelveVia.UI
{
    public class GC_Atlas
    {
        private static SpriteAtlas[] sas;

        /// <summary>
        /// Caches up to 10 atlases by name. An eleventh distinct atlas is loaded but not cached; a
        /// missing resource makes sa null and the rename throws.
        /// </summary>
        public static SpriteAtlas GetAtlas(string atlas)
        {
            if (sas == null)
            {
                sas = new SpriteAtlas[10];
            }

            SpriteAtlas sa = null;

            int emptyId = -1;
            int currId = -1;
            for (int i=0,imax= sas.Length; i< imax; i++)
            {
                if (sas[i] != null)
                {
                    if (sas[i].name == atlas)
                    {
                        currId = i;
                        sa = sas[i];
                    }
                }
                else
                {
                    if (emptyId == -1)
                    {
                        emptyId = i;
                    }
                }
            }

            if (currId == -1)
            {
                sa = Resources.Load<SpriteAtlas>("Atlas/" + atlas);
                sa.name = atlas;

                if (emptyId != -1)
                {
                    sas[emptyId] = sa;
                }
            }

            return sa;
        }

        public static Sprite GetSprite(string atlas, string sprite)
        {
            return GetAtlas(atlas).GetSprite(sprite);
        }
    }
}
