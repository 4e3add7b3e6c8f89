/*
 * Hides words from a filtered keyword list in a label's text. pingbizi is the JSON shape of the
 * keyword list. user_name polls its child UILabel every frame. When the text changes or input is
 * submitted, every keyword is replaced by "***". The result is stored back as default_text, so the
 * next frame compares equal and does not filter again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class pingbizi
{
    public List<string> keywords;
}

public class user_name : MonoBehaviour
{
    private bool ischange = false;

    UILabel user_name_tmp;

    string default_text = "游客";

    // Use this for initialization
    void Start()
    {
        user_name_tmp = transform.Find("UILabel").GetComponent<UILabel>();
        user_name_tmp.text = default_text;
        ischange = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A changed label or a pending submit both trigger one filtering pass.
        if (ischange || default_text != user_name_tmp.text)
        {
            default_text = user_name_tmp.text = sensitive_words2stars(user_name_tmp.text);

            ischange = false;
        }
    }

    public void OnInputOk(string inputString)
    {
        ischange = true;
        Debug.Log("--------------OnSubmit");
    }

    public string sensitive_words2stars(string sentence)
    {
        // The resource is loaded and parsed again on every call. Keywords are replaced in list
        // order.
        string text = UnityEngine.Resources.Load<TextAsset>("sensitivewords").text;

        pingbizi filter = JsonConvert.DeserializeObject<pingbizi>(text);

        for (int i = 0; i < filter.keywords.Count; i++)
        {
            string word = filter.keywords[i];
            sentence = sentence.Replace(word, "***");
        }

        return sentence;
    }

}
