/*
 * Static game state. It loads a save XML from persistent storage once, tracks found image names
 * and the highscore both in memory and in that document, lazily creates the shared SocialManager
 * and tile grid, and writes the document back on save. init must run before score is set, because
 * the setter edits the loaded document, and foundImage does nothing before init. Changes reach
 * disk only when save is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

using System.Xml.Serialization;
using System.Xml;

public class Session {

    /// <summary>
    /// Read and written as plain XML by init and save.
    /// </summary>
    public static string RECORD_FILE_PATH = Application.persistentDataPath + "/data.dgz";

    public static bool initialized = false;

    // 用来表示图片是否已经找到
    public static XmlDocument xml;
    /// <summary>
    /// Names of found images, where only a key's presence matters because every stored value is
    /// true.
    /// </summary>
    public static Dictionary<string, bool> imageDic;
    static int _score;
    public static int highscore = 0;
    public static bool isNewHighscore;

    static SocialManager socialManager;


    //============================================
    public static Texture2D[] textrueArr = Resources.LoadAll<Texture2D>("Images");

    public static int TILE_WIDTH = 16;
    public static int TILE_HEIGHT = 16;


    static Tile[,] tiles;



    public static void init()
    {
        if (initialized)
        {
            return;
        }
        initialized = true;

        imageDic = new Dictionary<string, bool>();

        // 读取保存的档案
        xml = new XmlDocument();
        // A null resolver keeps the loader from fetching external entities or DTDs referenced by
        // the file.
        xml.XmlResolver = null;
        Debug.Log(RECORD_FILE_PATH);
        if (System.IO.File.Exists(RECORD_FILE_PATH))
        {
            xml.Load(RECORD_FILE_PATH);
        }
        else
        {
            createXML();
        }
        // Each save/i element holds one found image name in its n attribute, and a repeated name
        // just sets the same key again.
        XmlNodeList imageNodeList = xml.SelectNodes("save/i");
        foreach (XmlNode node in imageNodeList)
        {
            string name = node.Attributes.GetNamedItem("n").Value;
            imageDic[name] = true;
        }

        // save/s holds the highscore in its v attribute. A missing element means 0, while a
        // non-numeric value throws from int.Parse.
        XmlElement scoreEle = (XmlElement)xml.SelectSingleNode("save/s");
        if (scoreEle == null)
        {
            highscore = 0;
        }
        else
        {
            highscore = int.Parse(scoreEle.Attributes.GetNamedItem("v").Value);
        }
    }

    static void createXML()
    {
        Debug.Log("No save file, create new one");
        // Builds an empty document with an XML declaration and a save root, which the score setter
        // and foundImage append to, and nothing is written to disk here.
        xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlElement root = xml.CreateElement("save");
        xml.AppendChild(root);
    }





    /// <summary>
    /// Each set compares with highscore, and a higher value becomes the highscore, sets
    /// isNewHighscore and updates or creates save/s. Every set reports to the leaderboard. Example:
    /// with highscore 120, setting 150 writes v="150", and a later 90 clears isNewHighscore but
    /// keeps 150.
    /// </summary>
    public static int score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;

            if (_score > highscore)
            {
                isNewHighscore = true;

                highscore = _score;

                // 保存成最大值
                XmlNode root = xml.SelectSingleNode("save");
                XmlElement scoreEle = (XmlElement)xml.SelectSingleNode("save/s");
                if (scoreEle == null)
                {
                    scoreEle = xml.CreateElement("s"); ;
                    XmlAttribute attr = xml.CreateAttribute("v");
                    // score reads back _score, which is already assigned above.
                    attr.Value = "" + score;
                    scoreEle.Attributes.Append(attr);
                    root.AppendChild(scoreEle);
                }
                else
                {
                    scoreEle.SetAttribute("v", "" + score);
                }
            }
            else
            {
                isNewHighscore = false;
            }
            getSocialManager().reportScore(_score);
        }
    }

    /// <summary>
    /// Records a newly found image in imageDic and appends a save/i element unless one with that
    /// name already exists. Calls before init and repeated names return early.
    /// </summary>
    public static void foundImage(string imageName)
    {

        if (imageDic == null)
        {
            return;
        }

        if (imageDic.ContainsKey(imageName))
        {
            return;
        }

        // 记录它已经被找到了
        imageDic.Add(imageName, true);


        bool found = false;
        // search if imagename exist
        XmlNode root = xml.SelectSingleNode("save");
        // Scans the document in case an element exists for a name that imageDic did not hold.
        XmlNodeList imageList = xml.SelectNodes("save/i");
        foreach (XmlElement ie in imageList)
        {
            string n = ie.Attributes.GetNamedItem("n").Value;
            if (n == imageName)
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            XmlElement imageNode = xml.CreateElement("i");
            XmlAttribute nAttr = xml.CreateAttribute("n");
            nAttr.Value = "" + imageName;
            imageNode.Attributes.Append(nAttr);
            root.AppendChild(imageNode);
        }


    }


    /// <summary>
    /// 为了不同平台不同的社交接口，先统一后在分平台处理
    /// </summary>
    /// <returns></returns>
    public static SocialManager getSocialManager() {
        // Created once from the Config prefab on first use, and init then keeps it across scene
        // loads and signs in the local user.
        if (socialManager == null) {
            GameObject socialObj = GameObject.Instantiate(Resources.Load(Config.SocialManagerPrefab)) as GameObject;
            socialManager = socialObj.GetComponent<SocialManager>();
            socialManager.init();
        }
        return socialManager;
    }

    public static Tile[,] getTiles()
    {
        // Built once from the TilePlane prefab and returned as the same array afterwards. The
        // object named Tile_j_i sits in slot [i, j].
        if (tiles == null)
        {
            GameObject tileTemp = Resources.Load("TilePlane") as GameObject;
            tiles = new Tile[TILE_WIDTH, TILE_HEIGHT];

            for (int i = 0; i < TILE_HEIGHT; i++)
            {
                for (int j = 0; j < TILE_WIDTH; j++)
                {
                    GameObject tile = GameObject.Instantiate(tileTemp);
                    tile.name = "Tile_" + j + "_" + i;
                    Tile t = tile.GetComponent<Tile>();
                    tiles[i, j] = t;
                }
            }
            Debug.Log("create tiles");
        }
        return tiles;

    }

    // save flie back
    public static void save() {
        // saveXML
        if (xml != null)
        {
            // Nothing is written when init never ran, since the document is still null.
            xml.Save(RECORD_FILE_PATH);
        }

    }

}
