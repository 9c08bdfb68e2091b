/*
 * Base for camera image effects. It caches the transform on Awake and builds its material from the
 * assigned shader the first time Mat is read.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class PostEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material m_Material;
    private Transform m_Transform;


    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or T stays null.
    /// </summary>
    public virtual void Awake()
    {
        m_Transform = transform;
    }

    public Transform T
    {
        get { return m_Transform; }
    }

    public Material Mat
    {
        get
        {
            // While the material is null, every read retries, so a missing or unsupported shader
            // leaves Mat null each time.
            if (m_Material == null)
            {
                m_Material = GenerateMaterial(shader);
            }
            return m_Material;
        }
    }

    protected Material GenerateMaterial(Shader shader)
    {
        if (shader == null)
        {
            return null;
        }

        if (!shader.isSupported)
        {
            return null;
        }

        Material mat = new Material(shader);
        // DontSave keeps the generated material from being saved with the scene.
        mat.hideFlags = HideFlags.DontSave;
        if (mat)
        {
            return mat;
        }

        return null;
    }
}
