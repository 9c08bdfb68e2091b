/*
 * Loads sprite atlases from Resources under "Atlas/" and keeps them in a static array shared by
 * all callers for the life of the app. GetAtlas scans that array for an atlas whose name matches
 * the request and, while scanning, notes the first empty slot. On a miss it loads the atlas and
 * stores it in that empty slot. GetSprite resolves the atlas this way and then asks it for one
 * sprite by name.
 */
using UnityEngine.U2D;

using UnityEngine;

namespace PelveVia.UI
{
    public class GC_Atlas
    {
        private static SpriteAtlas[] m_Atlases;

        /// <summary>
        /// Caches up to 10 atlases by name. An eleventh distinct atlas is loaded but not cached; a
        /// missing resource leaves spriteAtlas null and naming it throws.
        /// </summary>
        public static SpriteAtlas GetAtlas(string atlas)
        {
            if (m_Atlases == null)
            {
                m_Atlases = new SpriteAtlas[10];
            }

            SpriteAtlas spriteAtlas = null;

            // emptyId is the first free slot and currId the matching slot; -1 means none was
            // found.
            int emptyId = -1;
            int currId = -1;
            for (int i=0,imax= m_Atlases.Length; i< imax; i++)
            {
                if (m_Atlases[i] != null)
                {
                    if (m_Atlases[i].name == atlas)
                    {
                        currId = i;
                        spriteAtlas = m_Atlases[i];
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
                spriteAtlas = Resources.Load<SpriteAtlas>("Atlas/" + atlas);
                // Overwrites the asset's name with the requested string, because the cache scan
                // compares names and later lookups depend on this match.
                spriteAtlas.name = atlas;

                // With all slots full the atlas is still returned, but it is loaded again on every
                // later request.
                if (emptyId != -1)
                {
                    m_Atlases[emptyId] = spriteAtlas;
                }
            }

            return spriteAtlas;
        }

        public static Sprite GetSprite(string atlas, string sprite)
        {
            return GetAtlas(atlas).GetSprite(sprite);
        }
    }
}
