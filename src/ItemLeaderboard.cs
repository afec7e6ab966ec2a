/*
 * Fills one leaderboard row with rank, name, score and a profile photo. A coroutine downloads the
 * photo from the Facebook Graph picture URL. One Set overload takes the name directly; the other
 * clears it and fills it once a Graph API request for the user returns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Facebook;

public class ItemLeaderboard : MonoBehaviour {

    public Text Number;
    public RawImage Photo;
    public Text Name;
    public Text Score;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Set(int number,string UserId, string UserName, float score) {
        Number.text = number.ToString();

       StartCoroutine( UserImage(UserId));

        Name.text = UserName;

        Score.text = score.ToString();
    }
    

    public void Set(int number,string UserId, float score) {
        Number.text = number.ToString();

        Name.text = string.Empty;

        StartCoroutine(UserImage(UserId));

        Score.text = score.ToString();

        // The name arrives later in this callback; on error the field stays empty and only the
        // error is logged.
        FB.API("/" + UserId, HttpMethod.GET,delegate (FBResult result) {
            if (result.Error == null) {
                Debug.Log(result.Text);
                Dictionary<string, System.Object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, System.Object>;
                Name.text = dict["name"].ToString();
            }
            else {
                Debug.Log(result.Error);
            }
        });


    }

     
    IEnumerator UserImage(string UserId ) {

        WWW www = new WWW("https://graph.facebook.com/" + UserId + "/picture?type=large");
        // The texture is made before the download; LoadImageIntoTexture resizes it to the
        // downloaded image. On a download error Photo keeps whatever texture it had.
        Texture2D texture = new Texture2D(128, 128, TextureFormat.DXT1, false);

        yield return www;
        if (www.error == null) {
            www.LoadImageIntoTexture(texture);
            Photo.texture = texture;
        }
    }
}
