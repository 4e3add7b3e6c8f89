/*
 * Builds teaching callouts from XML files in Resources/Teaching, named by id. Each teachingtext
 * node becomes a panel with a background sprite and a row of entries. Text entries are built one
 * label per character, and other entries are sprites whose name is the entry type. A running x
 * offset lays the entries out, and the background is then sized to fit them. DestoryTeachingText
 * removes the panels made by the latest addtexts call. The static hex helpers turn space-separated
 * or packed hex strings into bytes and ints.
 */
using System;
using System.Globalization;
using UnityEngine;

//teaching text

public class teachingtext : MonoBehaviour
{
    public static teachingtext instance;

    public Transform textPre;
    public Transform texticonPre;

    public Transform textbgkPre;
    public Transform textPanelPre;

    public Transform textRootPre;

    private string[] texticonname;
    private string[] textinfo;

    private GameObject[] textPanelObj;

    public UILabel textLabel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The label is scaled up and then disabled, so only the generated callouts are visible.
        textLabel = transform.Find("Label").GetComponent<UILabel>();
        textLabel.transform.localScale = new Vector3(80, 80, 80);
        textLabel.lineWidth = 600;

        textLabel.enabled = false;
    }

    

    public void addtexts(int textid)
    {
        XMLParser par = new XMLParser();
        XMLNode node;
        TextAsset Xmltexts = null;
        Xmltexts = (TextAsset)Resources.Load("Teaching/" + textid, typeof(TextAsset));

        // A missing resource returns without creating anything and leaves textPanelObj unchanged.
        if (Xmltexts == null)
        {
            return;
        }
        node = par.Parse(Xmltexts.text);

        XMLNodeList nodeList = node.GetNodeList("ROOT>0>teachingtext");

        // Replaced on each call, so DestoryTeachingText only covers the most recent callouts.
        textPanelObj = new GameObject[nodeList.Count];

        // Depth is not reset per panel. It rises by 1000 for each entry, so later entries and
        // panels draw above earlier ones.
        int depth = 2000;

        for (int j = 0; j < nodeList.Count; j++)
        {

            Transform panelObj = (Transform)Instantiate(textPanelPre);
            panelObj.parent = transform;
            panelObj.localPosition = new Vector3(0, 0, 0);
            panelObj.localScale = new Vector3(1, 1, 1);

            textPanelObj[j] = panelObj.gameObject;

            string type = node.GetValue("ROOT>0>teachingtext>" + j + ">textbg>0>@type");
            float x = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textbg>0>@x"), CultureInfo.InvariantCulture);
            float y = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textbg>0>@y"), CultureInfo.InvariantCulture);
            float angle = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textbg>0>@angle"), CultureInfo.InvariantCulture);
            float padding = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textbg>0>@padding"), CultureInfo.InvariantCulture);

            Transform tmp = (Transform)Instantiate(textbgkPre);
            tmp.parent = panelObj;
            tmp.localPosition = new Vector3(x, y, 0);

            // The angle rotates the whole panel, so the background and all entries turn together.
            panelObj.localEulerAngles = new Vector3(0, 0, angle);

            UISprite s = tmp.GetComponent<UISprite>();
            s.spriteName = type;
            s.depth = depth;

            XMLNodeList nodeList2 = node.GetNodeList("ROOT>0>teachingtext>" + j + ">textinfo");

            float localX = 0;
            float max_size = 0, localY = 0;
            int h = 0;

            for (int i = 0; i < nodeList2.Count; i++)
            {


                string tp = node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@type");

                string info = node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@info");
                float size = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@size"), CultureInfo.InvariantCulture);
                float an = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@angle"), CultureInfo.InvariantCulture);
                string color = node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@color");
                string shadow_color = node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@s_color");
                float wc = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@w_corrected"), CultureInfo.InvariantCulture);
                float s3 = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@spacing"), CultureInfo.InvariantCulture);
                string length = node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@distance");
                float length1 = 0;
                // The distance attribute is optional. Without it, the outline offset stays 0.
                if (length != null)
                {
                    length1 = float.Parse(node.GetValue("ROOT>0>teachingtext>" + j + ">textinfo>" + i + ">@distance"), CultureInfo.InvariantCulture);
                }


                // The tallest entry sets the background height. Size 40 gives max_size 52, so the
                // height is 52 - 20 + 2 * padding.
                if (max_size < size * 1.3f)
                {
                    max_size = size * 1.3f;
                }


                // Entries of the compared type become one label per character, and every other
                // type is used as a sprite name.
                if (tp.CompareTo("文本") == 0)
                {
                    Transform rootText = (Transform)Instantiate(textRootPre);
                    rootText.parent = panelObj;
                    rootText.localPosition = new Vector3(x + localX + padding, y + padding + localY, 0);
                    rootText.localScale = new Vector3(1, 1, 0);
                    rootText.localEulerAngles = new Vector3(0, 0, an);

                    for (int k = 0; k < info.Length; k++)
                    {
                        Transform tmpInfo = (Transform)Instantiate(textPre);
                        tmpInfo.parent = rootText;
                        // Characters are spaced by size plus spacing. With size 40 and spacing 5,
                        // three characters sit at 0, 45 and 90, and localX grows by 135.
                        tmpInfo.localPosition = new Vector3((size + s3) * k, 0, 0);
                        tmpInfo.localScale = new Vector3(size, size, 0);

                        UILabel label = tmpInfo.GetComponent<UILabel>();
                        label.depth = depth + 110;

                        // The color attribute string is put in front of each single character.
                        label.text = color + info.Substring(k, 1);

                        if (shadow_color != null && shadow_color.CompareTo("") != 0)
                        {
                            label.effectStyle = UILabel.Effect.Outline;//描边
                            // The shadow colour is read as packed hex pairs, and the first three
                            // bytes give RGB scaled to 0..1. For example, FF8000 gives 255, 128
                            // and 0, which is (1, 0.502, 0).
                            byte[] color2 = strToToHexByte(shadow_color);
                            label.effectDistance = new Vector2(length1, length1);
                            label.effectColor = new Color((color2[0]/255f), color2[1] / 255f, color2[2] / 255f);
                        }

                        localX += (size + s3);
                    }

                    // w_corrected adds extra space after a whole text entry, in addition to the
                    // per-character advance.
                    localX += wc;
                }
                else
                {
                    Transform pToTTmp = (Transform)Instantiate(texticonPre);
                    pToTTmp.parent = panelObj;
                    pToTTmp.localPosition = new Vector3(x + localX + padding, y + padding + localY, 0);

                    float tmpy = 0;
                    if (info.CompareTo("") != 0)
                    {
                        // For sprite entries, info is an integer y scale. When it is empty, the
                        // height is 0.
                        tmpy = Int32.Parse(info);
                    }
                    pToTTmp.localScale = new Vector3(size, tmpy, 0);
                    pToTTmp.localEulerAngles = new Vector3(0, 0, an);
                    UISprite sprite = pToTTmp.GetComponent<UISprite>();
                    sprite.depth = depth + 108;
                    sprite.spriteName = tp;


                    // The advance equals 1.3 times the sprite's x scale, which is its size.
                    localX += (pToTTmp.GetComponent<UISprite>().transform.localScale.x) * 1.3f;
                }

                depth += 1000;

            }

            // The width covers all advances plus padding on both sides.
            tmp.localScale = new Vector3(localX + padding * 2, (max_size - 20) + padding * 2, 0);

            // An empty type hides the background by scaling it to zero. The second compared type
            // gets a fixed 15-unit height and is moved down 20.
            if (type.CompareTo("") == 0)
            {
                tmp.localScale = new Vector3(0, 0, 0);
            }
            else if (type.CompareTo("纯白线条") == 0)
            {
                tmp.localScale = new Vector3(localX + padding * 2, 15, 0);
                tmp.localPosition -= new Vector3(0, 20, 0);
            }
        }

    }

    public void DestoryTeachingText()
    {
        // Returns when addtexts has never built anything.
        if (textPanelObj == null||textPanelObj.Length==0)
        {
            return;
        }

        for (int i = 0; i < textPanelObj.Length; i++)
        {
            if (textPanelObj[i] != null)
            {
                Destroy(textPanelObj[i]);
            }
        }
    }

    void Update()
    {

    }

    //16进制转换10进制
    public static int Hex2Int(string hexstring)
    {
        return Hex2Int(hexstring, false);
    }

    /// <summary>
    /// Bytes are combined big-endian unless Reverse is set. "01 02" gives 0x0102, which is 258, and
    /// with Reverse it gives 0x0201, which is 513. Bytes past the fourth shift the earlier ones out
    /// of the int.
    /// </summary>
    public static int Hex2Int(string hexstring, bool Reverse)
    {
        byte[] buff = HexStringToBinary(hexstring);

        if (Reverse)
            Array.Reverse(buff);

        int ret = buff[0];
        for (int i = 1; i < buff.Length; i++)
        {
            ret = (ret << 8) | buff[i];
        }
        return ret;
    }

    public static byte[] HexStringToBinary(string hexstring)
    {
        // Expects space-separated tokens, and each token is parsed as one base-16 byte.
        string[] tmpary = hexstring.Trim().Split(' ');
        byte[] buff = new byte[tmpary.Length];
        for (int i = 0; i < buff.Length; i++)
        {
            buff[i] = Convert.ToByte(tmpary[i], 16);
            Debug.Log("buff==" + buff[i]);
        }
        return buff;
    }

    static byte[] strToToHexByte(string hexString)
    {
        // Spaces are removed first, so "FF 80 00" and "FF8000" both give three bytes.
        hexString = hexString.Replace(" ", "");
        if ((hexString.Length % 2) != 0)
            hexString += " ";
        byte[] returnBytes = new byte[hexString.Length / 2];
        for (int i = 0; i < returnBytes.Length; i++)
            returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
        return returnBytes;
    }

    public class textpart
    {
        public int type;
        public string info;
        public float size;
        public float angle;
    }
}
