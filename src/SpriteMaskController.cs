using UnityEngine;

[ExecuteInEditMode]
public class SpriteMaskController : MonoBehaviour {

	private SpriteRenderer m_spriteRenderer;
	private Vector4 m_uvs;

	/// <summary>
	/// Writes to the shared material, so every renderer using it gets the UVs of whichever sprite
	/// was enabled last. Later sprite changes need a re-enable.
	/// </summary>
	void OnEnable ()
	{
		// Cache the sprite renderer for ease of use
		m_spriteRenderer = GetComponent<SpriteRenderer> ();

		// Get the uvs as a v4
		m_uvs = UnityEngine.Sprites.DataUtility.GetInnerUV(m_spriteRenderer.sprite);

		// Make sure, we always share the same material (we don't want to destroy it accidentally)
		m_spriteRenderer.sharedMaterial.SetVector ("_CustomUVS", m_uvs);
	}
}
