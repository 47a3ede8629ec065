using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
namespace TorteTo
{
	public class CustomCrossPromo : MonoBehaviour
	{
	    static string platform;
	    string url;
		int currentPromotionIndex=-1;
		public string ApplicationPackage;
		static List<string> packages;
		List<string> packageCheck;
		static List<CustomSprite> promotionalSprites;
		public bool is3DGame;
		static bool haltEverything;
	    IEnumerator makeTextures(){
	        for (int i = 0; i < packages.Count; i++) {
				if (is3DGame) {
					url = "http://promo.example/CrossPromotion/"+platform+"/icons/"+packages[i]+".png";
				}else{
					url = "http://promo.example/CrossPromotion/2D/"+platform+"/icons/"+packages[i]+".png";
				}
                log(url);
				Texture2D tex = new Texture2D(4, 4, TextureFormat.Alpha8, false);
				// Start a download of the given URL
	            WWW www = new WWW(url);
	            // Wait for download to complete
	            yield return www;
	            // assign texture
	            if (www.error != null)
	            {
	                Debug.Log("Error .. " + www.error);
	                haltEverything = true;
	            }
	            else
	            {
                    log("Done.." + tex.texelSize);
	                if (tex != null)
	                {
	                    www.LoadImageIntoTexture(tex);
						if(!ApplicationPackage.Equals(packages[i]) && !promotionalSprites.Exists(s => s._package == packages[i])){
							promotionalSprites.Add(new CustomSprite(tex,packages[i]));
						}
	                }
	            }
	        }
			Debug.Log("Promotions"+promotionalSprites.Count);
			log("Packages::"+packages.Count);
			CancelInvoke("verifyTextures"); // a run started again while this one loaded keeps one rotation
			InvokeRepeating("verifyTextures",3,3); //Requesting Every 3 seconds for texture
	    }

		IEnumerator start(){
			Debug.Log ("CustomCrossPromoStarted..");
			#if UNITY_EDITOR
			platform = "Android";
			#elif UNITY_ANDROID
			platform = "Android";
			#else
			platform = "Android";
			#endif
			if (promotionalSprites == null) {
				promotionalSprites = new List<CustomSprite> ();
			}
			packageCheck = new List<string>();
			if (promotionalSprites.Count == 0) 
			{
				string URL;
				if (is3DGame) {
					URL = "http://promo.example/CrossPromotion/" + platform + "/Settings/crossPromo.txt";
				} else {
					URL="http://promo.example/CrossPromotion/2D/"+platform+"/Settings/crossPromo.txt";
				}
				WWW w = new WWW(URL);
				yield return w;
				if (w.error != null)
				{
					Debug.Log("Error .. " + w.error);
					haltEverything = true;
				}else{
					packages = new List<string> (w.text.Split(new string[]{"\r","\n"},StringSplitOptions.RemoveEmptyEntries));
					if (packages.Count > 0)
						StartCoroutine (makeTextures ());
				}
			} else {
				InvokeRepeating("verifyTextures",3,3); //Requesting Every 3 seconds for texture
			}
		}


	    private void OnEnable()
	    {
			StartCoroutine (start ());
	        
	    }



		private void OnDisable()
		{
			CancelInvoke("verifyTextures");
		}

        void verifyTextures()
		{
            try
            {
                if (currentPromotionIndex >= promotionalSprites.Count - 1)
                {
                    currentPromotionIndex = -1;
                }
                currentPromotionIndex++;
                log(currentPromotionIndex + "");
                GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
                GetComponent<UnityEngine.UI.Image>().sprite = promotionalSprites[currentPromotionIndex]._sprite;
			log("verifyTextures " + currentPromotionIndex + " SIZE" + promotionalSprites.Count);
                try
                {
                    StartCoroutine(updateImpressionsCounter());
                }
                catch (Exception excep)
                {
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Error in verifyTextures:" + ex);
            }
		}

	    void log(string msg)
	    {
	    }

        public void onClick()
        {
            if (currentPromotionIndex < 0 || currentPromotionIndex >= promotionalSprites.Count)
                return; // nothing shown yet
            try
            {
                StartCoroutine(updateClickCounter());
            }
            catch (Exception excep)
            {
            }
            Application.OpenURL("http://play.google.com/store/apps/details?id=" + promotionalSprites[currentPromotionIndex]._package);

            try
            {
                ConsoliPELDERIXUtills.logScreen("CustomCrossPromotionClicked");
            }
            catch (Exception excep)
            {
            }
        }

		IEnumerator updateClickCounter(){
			string url = "http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites[currentPromotionIndex]._package+"&click=1&impression=0";
			log (url);
			WWW www = new WWW (url);
			yield return www;
		}

		IEnumerator updateImpressionsCounter(){

            if (!packageCheck.Contains(promotionalSprites[currentPromotionIndex]._package))
            {
                string url = "http://promo.example/ads_mgmt/controllers/set_ads_stats.php?package_id=" + promotionalSprites[currentPromotionIndex]._package + "&click=0&impression=1";
			
            log(url);
                WWW www = new WWW(url);
                packageCheck.Add(promotionalSprites[currentPromotionIndex]._package);
                yield return www;
            }
		}

	}

	class CustomSprite {
		public Sprite _sprite;
		public string _package;
		public CustomSprite(Texture2D tex,string package){
			_sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			_package = package;
		}
	}
}
