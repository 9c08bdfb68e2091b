/*
 * Image effect that distorts the main camera's view wherever objects on a chosen layer appear. A
 * child camera copies the main camera's pose and lens and renders that layer into a downsampled
 * render texture just before this camera renders. OnRenderImage then passes that mask, a noise
 * texture and the distortion settings to the effect material and blits the frame through it. Init
 * does nothing when no main camera exists, so no helper camera or mask texture is created in that
 * case.
 */
using UnityEngine;

public class SpaceWarps : PostEffectBase
{
    public Shader maskObjShader;

    public Texture noiseTexture;
    [Range(0.0f, 1.0f)]
    public float distortTimeFactor = 0.15f;

    [Range(0.0f, 0.2f)]
    public float distortStrength = 0.015f;

    /// <summary>
    /// This is a bit shift, not a divisor: 4 divides each side by 16, so 1920x1080 becomes 120x67.
    /// </summary>
    public int downSample = 4;

    public string waveLayer = "Space Warps Layer";

    private Camera m_MainCam;
    private Camera m_MyCam;
    private Camera m_WarpsCam;

    private Transform m_MainCamT;

    private RenderTexture m_RenderTexture;

    public override void Awake()
    {
        base.Awake();
        Init();        
    }

    public void Init()
    {
        m_MainCam = Camera.main;
        if (m_MainCam == null)
        {
            return;
        }
        m_MainCamT = m_MainCam.transform;

        // Removing an earlier child named "Camera" keeps repeated Init calls from stacking helper
        // cameras.
        Transform t = transform.Find("Camera");
        if (t != null)
        {
            DestroyImmediate(t.gameObject);
        }

        // This camera stays off until InitDo runs 0.2 seconds later.
        GetComponent<Camera>().enabled = false;
        CloneMainCam(GetComponent<Camera>());
        Invoke("InitDo", 0.2f);

        m_WarpsCam = new GameObject("Camera").AddComponent<Camera>();
        m_WarpsCam.transform.SetParent(transform, false);

        SetAdditionalCam();
    }

    private void InitDo()
    {
        GetComponent<Camera>().enabled = true;
    }

    private void SetAdditionalCam()
    {
        if (m_WarpsCam)
        {
            CloneMainCam(m_WarpsCam);
            m_WarpsCam.backgroundColor = Color.clear;
            // A transparent solid clear leaves the mask empty wherever nothing on the layer is
            // drawn.
            m_WarpsCam.clearFlags = CameraClearFlags.SolidColor;
            m_WarpsCam.cullingMask = 1 << LayerMask.NameToLayer(waveLayer);
            m_WarpsCam.depth = -999;

            // The texture is allocated once at the screen size of that moment and is reused
            // afterwards.
            if (m_RenderTexture == null)
            {
                // Temporary textures must be handed back with ReleaseTemporary, which OnDestroy
                // does.
                m_RenderTexture = RenderTexture.GetTemporary(Screen.width >> downSample, Screen.height >> downSample, 0);
            }
        }
    }

    private void CloneMainCam(Camera cam)
    {
        cam.transform.position = m_MainCam.transform.position;
        cam.transform.rotation = m_MainCam.transform.rotation;
        // Only pose, clip planes and field of view are copied; other camera settings keep their
        // own values.
        cam.transform.localScale = Vector3.one;
        cam.farClipPlane = m_MainCam.farClipPlane;
        cam.nearClipPlane = m_MainCam.nearClipPlane;
        cam.fieldOfView = m_MainCam.fieldOfView;
    }

    /// <summary>
    /// Awake runs before OnEnable, so the helper camera exists by the first call here.
    /// </summary>
    private void OnEnable()
    {
        SetAdditionalCam();
        if (m_WarpsCam)
        {
            m_WarpsCam.enabled = true;
        }
    }

    private void OnDisable()
    {
        if (m_WarpsCam)
        {
            m_WarpsCam.enabled = false;
        }
    }

    private void OnDestroy()
    {
        if (m_RenderTexture)
        {
            RenderTexture.ReleaseTemporary(m_RenderTexture);
        }

        if (m_WarpsCam)
        {
            DestroyImmediate(m_WarpsCam.gameObject);
        }
    }

    /// <summary>
    /// Runs before this camera renders, so the mask is drawn with maskObjShader before
    /// OnRenderImage reads it. An empty tag applies the replacement shader to every object the
    /// helper camera sees.
    /// </summary>
    private void OnPreRender()
    {
        if (m_WarpsCam && m_WarpsCam.enabled)
        {
            m_WarpsCam.targetTexture = m_RenderTexture;
            m_WarpsCam.RenderWithShader(maskObjShader, "");
        }
    }

    // Called by camera to apply image effect
    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Only position follows the main camera; rotation is left as it is.
        if (m_MainCamT)
        {
            T.position = m_MainCamT.position;
        }
        if (Mat)
        {
            // These property names must match the ones the effect shader declares.
            Mat.SetTexture("_NoiseTex", noiseTexture);
            Mat.SetTexture("_MaskTex", m_RenderTexture);
            Mat.SetFloat("_DistortTimeFactor", distortTimeFactor);
            Mat.SetFloat("_DistortStrength", distortStrength);
            Graphics.Blit(source, destination, Mat);
        }
        else
        {
            // Without a usable material, the frame is copied through unchanged.
            Graphics.Blit(source, destination);
        }
    }
}
