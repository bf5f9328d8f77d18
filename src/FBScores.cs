/*
 * Reads and posts the current user's score through the Graph "me/scores" path. PushScore sends the
 * score as a string form field, and its callback only logs the outcome without notifying anyone.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FBScores {
    private const string UriScore = "me/scores";

    public FBScores ()	
	{
	}

    public void GetScore () {
        FB.API(UriScore,
            HttpMethod.GET,
            OnGetScoreResult);
    }

    private void OnGetScoreResult (IGraphResult result) {
    }

	/// <summary>
	/// An int of 250 is sent as the form pair score = "250".
	/// </summary>
	public void PushScore (int scoreIn) {
		const string keyScore = "score";
        var api = new Dictionary<string, string> () {
            { keyScore, scoreIn.ToString () }
        };

        FB.API (UriScore,
            HttpMethod.POST,
            OnPushScoreResult,
            api);
    }

	private void OnPushScoreResult (IGraphResult result) {
        bool isNull = result == null;
        bool isError = isNull || !string.IsNullOrEmpty (result.Error);
        if (isError) {
            Debug.Log (string.Format ("Post score error: {0}", result.Error));
            return;
        }

        Debug.Log ("Post score success");
    }
}
