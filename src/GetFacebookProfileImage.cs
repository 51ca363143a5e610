/*
 * Puts a user's profile picture on this object's UITexture. ShowPicture gives the texture a new
 * alpha-blended material, asks the Graph API for the user's "picture" field, reads
 * picture.data.url from the reply and hands it to LoadPicture. That coroutine downloads the image
 * with WWW and sets it as the material's main texture. An error or null reply ends the request
 * with no change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetFacebookProfileImage : MonoBehaviour {
  public GetFacebookProfileImage() {
  }
  
  // Loads the profile picture of the given user onto this texture.
  public void ShowPicture(string userID) {
    Material mtr = new Material(Shader.Find("Mobile/Particles/Alpha Blended")); 
    GetComponent<UITexture>().material = mtr;
    string FBParameters = "" + userID + "?fields=picture";
    
    string url = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";
    
    Debug.Log(FBParameters);
    
    Facebook.instance.graphRequest (FBParameters, Prime31.HTTPVerb.GET, (error, obj) => {
      if (error != null) {
        return;
      }

      if (obj == null) {
        return;
      }
      
      var dict = obj as IDictionary;

      IDictionary PicDict = dict["picture"] as IDictionary;
      IDictionary DataDict = PicDict["data"] as IDictionary;

      // The URL sits two dictionaries deep: picture, then data, then url.
      url = DataDict["url"].ToString();
      
      StartCoroutine("LoadPicture", url);
      
      Prime31.Utils.logObject(DataDict);
    });
  }
  
  private IEnumerator LoadPicture(string url) {
    Debug.Log(url);
    WWW www = new WWW(url);
    yield return www;
    
    // Moves this object by -1 on its local z once the download has finished.
    transform.Translate(new Vector3(0, 0, -1));
    GetComponent<UITexture>().material.mainTexture = www.texture;
  }
}
