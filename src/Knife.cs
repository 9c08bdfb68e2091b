/*
 * Turns the held pointer into a blade that leaves a trail and cutting colliders. Awake registers
 * the instance as Knife.K and finds or creates two sibling containers, one for trail points and
 * one for colliders. Update handles the press, hold and release of the primary button. A press
 * snaps the knife and the whole trail to the pointer. Holding runs FingerMoving each frame. A
 * release records the most cards cut in one stroke. FingerMoving counts swings, keeps a rolling
 * trail of up to 10 points and fills the gaps between neighbouring points with reused colliders.
 */
using UnityEngine;

public class Knife : GameEntity
{


    // Static Knife

    static Knife m_Knife;

    public static Knife K
    {

        get { return m_Knife; }
        private set { m_Knife = value; }

    }






    // Camera

    Camera m_Cam;






    // Defaults

    Transform m_HitTrackContainer;

    /// <summary>
    /// Holds the collider objects that FingerMoving reuses by their "i-j" names.
    /// </summary>
    Transform m_HitCollideContainer;

    KnifeEffect m_Effect;



    public override void Awake()
    {

        base.Awake();


        // Later instances replace the static reference, so K points to the most recently awakened
        // knife.
        K = this;


        m_Time = Time.time;


        // The containers sit beside the knife under its parent and are reused if they already
        // exist.
        m_HitTrackContainer = T.parent.Find("Knife Track Container");

        if (m_HitTrackContainer == null)
        {

            m_HitTrackContainer = new GameObject("Knife Track Container").transform;
            m_HitTrackContainer.SetParent(T.parent, false);

        }


        m_HitCollideContainer = T.parent.Find("Knife Collide Container");

        if (m_HitCollideContainer == null)
        {

            m_HitCollideContainer = new GameObject("Knife Collide Container").transform;
            m_HitCollideContainer.SetParent(T.parent, false);

        }



        m_Cam = Camera.main;
        m_Effect = T.Find("Effect").GetComponent<KnifeEffect>();

    }



    public Transform Track
    {

        get { return m_HitTrackContainer; }

    }



    bool m_IsActive;
    public bool IsActive
    {

        get { return m_IsActive; }
        private set { m_IsActive = value; }

    }

    int m_HitSum;

    void FingerMoving()
    {

        // Places the knife on the world plane 80 units (camZ) in front of the main camera, under
        // the pointer.
        T.position = m_Cam.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, camZ));

        // Swing checks run at most every m_SwingInterval seconds: 0.2 s after a sound has played,
        // otherwise 0.1 s.
        if (Time.time - m_Time > m_SwingInterval)
        {

            m_Time = Time.time;
            m_SwingInterval = 0.1f;


            // m_Pos moves only after a swing of more than 2 units, so slow motion adds up until it
            // crosses that distance.
            float distance = Vector3.Distance(m_Pos, T.position);

            if (distance > 2.0f)
            {

                GameData.Data.Now.brandish++;
                
                // A swing longer than 4 units also leaves a knife mark from the previous swing
                // point to the current one, if marks are enabled.
                if(distance > 4.0f)
                {

                    if (Game.Scenery.isOpenKnifeMark)
                    {

                        KnifeMark mark = Object.Instantiate(Game.Prefab.knifeMarkPrefab, Vector3.zero, new Quaternion());
                        mark.T.SetParent(Game.Temp, false);
                        mark.Init(m_Pos, T.position);

                    }

                }


                if(GC.GameSetting.Setting.soundEffect)
                {

                    int random = Global.GetRndInt(1, 9, 1);
                    GC.Director.Sound.Play("Knife" + random, PelveVia.Director.GC_SoundType.Sound);

                    m_SwingInterval = 0.2f;
                }

                m_Pos = T.position;

            }

        }






        // The first 10 positions create trail points. After that, the oldest point (child 0) is
        // moved to the pointer and made the last child. Children stay ordered from oldest to
        // newest.
        if (m_HitSum < 10)
        {
            

            GameObject go = Object.Instantiate(Game.Prefab.knifeTrackPrefab, T.position, new Quaternion());
            go.transform.SetParent(m_HitTrackContainer, false);

            m_HitSum += 1;

        }
        else
        {

            Transform oldest = m_HitTrackContainer.GetChild(0);
            oldest.position = T.position;
            oldest.SetAsLastSibling();

        }


        // Gaps between neighbouring trail points longer than 1 unit are filled with floor(gap)
        // evenly spaced colliders. For example, a 2.5-unit gap gets 2 colliders, at 1/3 and 2/3 of
        // the way.
        for (int i = 0; i < m_HitTrackContainer.childCount - 1; i++)
        {

            Transform t1 = m_HitTrackContainer.GetChild(i);
            Transform t2 = m_HitTrackContainer.GetChild(i + 1);




            float dis = Vector3.Distance(t1.position, t2.position);
            float offset = 1.0f;


            if (dis > offset)
            {

                int count = (int)(dis / offset);
                for (int j = 0; j < count; j++)
                {

                    Vector3 newPos = t1.position + (t2.position - t1.position) / (count + 1) * (j + 1);



                    // Colliders are named by pair index and slot, so a given gap slot reuses its
                    // object across frames instead of creating a new one.
                    Transform t3 = m_HitCollideContainer.Find(i + "-" + j);

                    if (t3 == null)
                    {

                        t3 = Object.Instantiate(Game.Prefab.knifeColliderPrefab, newPos, new Quaternion()).transform;
                        t3.SetParent(m_HitCollideContainer, false);

                        t3.name = i + "-" + j;

                    }



                    // The collider is flattened to z = 0 before it is placed, so it lies in the
                    // plane where the knife works.
                    newPos.z = 0.0f;

                    t3.position = newPos;
                    t3.GetComponent<KnifeCollider>().Active();

                }

            }

        }



    }

    float m_Time;
    float m_SwingInterval = 0.1f;

    /// <summary>
    /// Depth from the camera, used when the pointer's screen position is turned into a world
    /// position.
    /// </summary>
    public static float camZ = 80.0f;


    /// <summary>
    /// Cut total recorded at the press, so the release can work out how many cards this stroke cut.
    /// </summary>
    float m_MouseDownCutCardTotal;
    Vector3 m_Pos;

    public override void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {

            T.position = m_Cam.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, camZ));
            m_Pos = T.position;


            // Collapsing all trail points onto the press point keeps the first frame from linking
            // to where the last stroke ended.
            for (int i = 0; i < m_HitTrackContainer.childCount; i++)
            {

                Transform t = m_HitTrackContainer.GetChild(i);
                t.position = T.position;

            }



            m_MouseDownCutCardTotal = GameData.Data.Now.cutTotal;



            m_Effect.Active = true;
            IsActive = true;

        }
        


        if (Input.GetMouseButtonUp(0))
        {

            // For example, cutTotal 12 at the press and 17 at the release is 5 cuts; aCutMax keeps
            // the largest such value.
            float cutCount = GameData.Data.Now.cutTotal - m_MouseDownCutCardTotal;

            if (GameData.Data.Now.aCutMax < cutCount)
                GameData.Data.Now.aCutMax = cutCount;


            m_Effect.Active = false;
            IsActive = false;

        }



        // This check comes after the press branch, so on the press frame FingerMoving already sees
        // the collapsed trail.
        if (Input.GetMouseButton(0))
        {
            

            FingerMoving();

        }



    }

}
