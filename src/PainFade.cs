/*
 * FadeIn paints pixel (0,0) of the given texture with the colour and shows it through a GUITexture
 * added to painFadeObj. DoFade then lowers this object's GUITexture alpha to zero and destroys
 * this GameObject, so painFadeObj must be this GameObject for the fade to find the GUITexture.
 */
using UnityEngine;
using System.Collections;

public class PainFade : MonoBehaviour {

	[HideInInspector]
	public GameObject painFadeObj;

	public void FadeIn(Color color, Texture2D fadeTexture, float fadeLength)
	{
		fadeTexture.SetPixel(0,0,color);
		fadeTexture.Apply();

		painFadeObj.layer = 14;

		painFadeObj.AddComponent<GUITexture>();
		painFadeObj.transform.position = new Vector3 (0.5f, 0.5f, 1000f);
		painFadeObj.GetComponent<GUITexture>().texture = fadeTexture;
		StartCoroutine(DoFade(fadeLength, true, color.a));

	}



	private IEnumerator DoFade(float fadeLength, bool destroyTexture, float alpha)
	{
		Color tempColor = this.GetComponent<GUITexture>().color;
		tempColor.a = 0.0F;
		this.GetComponent<GUITexture>().color = tempColor;

		alpha = Mathf.Clamp01(alpha);
		float time = 0.0f;
		while (time < fadeLength)
		{
			time += Time.deltaTime;

			// InverseLerp runs from 1 at time 0 to 0 at fadeLength; for example, with fadeLength
			// 2, time 0.5 and alpha 0.8, the alpha is 0.75 × 0.8 = 0.6.
			tempColor.a = Mathf.InverseLerp(fadeLength, 0.0f, time) * alpha;
			this.GetComponent<GUITexture>().color = tempColor;
			yield return null;
		}
		Destroy(gameObject);
	}

}
