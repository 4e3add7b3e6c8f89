/*
 * Drives a 3D guide book that flies to a viewing pose, plays open, page-turn and close animations,
 * and shows one page of text chosen through category tabs and per-category entry tabs. Start loads
 * the entry table from an XML resource into parallel jagged arrays indexed [category][entry].
 * Opening the book builds the tab objects and closing it destroys them. The integer st sequences
 * everything: 5 hidden, 0 flying in, 1 waiting for the open clip, 2 open and taking input, 3
 * playing the close clip, 4 flying back. Each frame Update advances st through updateAni and then
 * reads keyboard and mouse input.
 */
using UnityEngine;
using System.Collections;
public class TeachingBook : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that other scripts can reach the book and call toShowOpen after Start has
    /// deactivated the object.
    /// </summary>
    public static TeachingBook instance;

    /// <summary>
    /// Prefabs cloned by initAllLabels: one category tab per category and one entry tab per XML
    /// entry.
    /// </summary>
    public Transform trans_label_b;
    public Transform trans_label_s;
    /// <summary>
    /// Hold the BookLabel_b and BookLabel_s components in creation order: categories 0 to 3, and
    /// within each category the entries by ascending index; getPageLabel_S_Num and the rank lookup
    /// in updateAni rely on that order.
    /// </summary>
    private ArrayList list_label_b;
    private ArrayList list_label_s;

    private GameObject nextPageb;
    private GameObject previousb;
    private GameObject closeb;

    private UILabel title;
    /// <summary>
    /// Category tab captions; the length of 4 matches the fixed 4 categories read in init and built
    /// in initAllLabels.
    /// </summary>
    public static string[] str_label_b = {"玩法","模式","道具","元素"};

    /// <summary>
    /// Current 1-based page of entry tabs, with six tabs per page; lastPage keeps the page between
    /// openings so the book reopens on it.
    /// </summary>
    private int page;
    private int lastPage;
    /// <summary>
    /// Entry index whose text is shown, or -1 after resPage when none is selected; toShowBookUiText
    /// shows nothing while it is -1.
    /// </summary>
    private int last_s_labelPage;
    private Animator m_ani;
    private int st;
    /// <summary>
    /// Pose the book moves to when opened; init sets different values in the rank scene and
    /// elsewhere.
    /// </summary>
    private Vector3 targetPos;
    private Vector3 targetRot;
    private Vector3 targetScale;

    /// <summary>
    /// Pose captured in init from the scene placement and restored when the book closes.
    /// </summary>
    Vector3 lastPos;
    Vector3 lastRot;
    Vector3 lastScale;

    private CollectFX c_fx;
    private XMLNode node;
    /// <summary>
    /// Page objects per [category][entry]: booktext holds the normal page, and booktext_p holds the
    /// preview page shown for the entry passed to toShowOpen(type, type_id).
    /// </summary>
    private GameObject[][] booktext;
    private GameObject[][] booktext_p;
    private string[][] str_title;

    /// <summary>
    /// Filled by init from the XML and read by initAllLabels to set up each entry tab; being public
    /// static, they are shared and readable without the instance.
    /// </summary>
    public static int[][] teachingOpenID;
    public static string[][] iconName;

    Stv_buttonSelect stv_buttons;
    /// <summary>
    /// Set when toShowOpen(type, type_id) closes the GameReady panel, so that the return flight in
    /// Update reopens that panel once.
    /// </summary>
    bool isGameReadyShow = false;

    /// <summary>
    /// Entry requested through toShowOpen(type, type_id), or -1 when none; it decides the
    /// highlighted tab in the rank scene and whether the preview page is shown.
    /// </summary>
    private int p_type;
    private int p_type_id;

    /// <summary>
    /// pageType is the category whose entries are listed; book_b_index and book_s_index are the
    /// keyboard cursor over categories and entries.
    /// </summary>
    private int pageType;
    private int maxPage;
    private int book_b_index;
    private int book_s_index;
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        // init must run before the object is hidden, because it locates page objects by path and
        // GameObject.Find only returns active objects.
        init();
        gameObject.SetActive(false);
	}
    void updateAni()
    {
        // Each branch clears the animator bool that led into the current state once that state is
        // reached, so the transition fires only once. It then acts only after the clip has played
        // through (normalizedTime >= 1).
        AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.open") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("open", false);
            // The st == 1 check makes this setup run once: st moves to 2 below, so later frames at
            // the end of the clip skip it.
            if (stateInfo.normalizedTime >= 1.0f && st == 1)
            {
                initAllLabels();
                
                // When entering from a game, the last entry in list order for which isOpenInRank
                // holds at the current rank wins, since each match overwrites the previous one;
                // for example, matches at (0,2) and (1,0) leave category 1, entry 0.
                if (GameManager.isEnterGame)
                {
                    foreach (BookLabel_s item in list_label_s)
                    {
                        if (item.isOpenInRank(RankData.rank))
                        {
                            pageType = item.type;
                            last_s_labelPage = item.type_id;
                            book_b_index = pageType;
                            book_s_index = last_s_labelPage;
                        }
                    }
                }
                
                setLabel_bShow(true);
                closeb.SetActive(true);
                st = 2;

                if (GameUi.instance != null)
                {
                    GameUi.instance.setMaskShow(true);
                }

                // setLabelShow may switch on the next-page button; the check below swaps the
                // buttons when the restored page is past the first.
                setLabelShow(pageType, last_s_labelPage);
                page = lastPage;
                setLabel_sShow(pageType);
                if (page > 1)
                {
                    nextPageb.SetActive(false);
                    previousb.SetActive(true);
                }
                GameManager.isEnterGame = false;
            }
        }
        else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.next") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("next", false);
            if (stateInfo.normalizedTime >= 1.0f)
            {
                // After a next or pre turn clip ends, the new page text is revealed; the click
                // that started the turn already hid the old page.
                toShowBookUiText();
            }
        }
        else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.pre") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("pre", false);
            if (stateInfo.normalizedTime >= 1.0f)
            {
                toShowBookUiText();
            }
        }
        else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.close") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("close", false);
            if (stateInfo.normalizedTime >= 1.0f)
            {
                // The close clip is done, so the book flies back to its stored pose; st 4 lets
                // Update finish the return once CollectFX reports arrival.
                c_fx.enabled = true;
                c_fx.toStart(lastPos, 0.03f);
                iTween.scaleTo(this.gameObject, 0.5f, 0f, lastScale);
                iTween.rotateTo(this.gameObject, 0.5f, 0f, lastRot);
                // Sends the animator back to its idle state, whose branch below clears this bool
                // again.
                m_ani.SetBool("null", true);
                st = 4;
            }
        }
        else if (stateInfo.nameHash == Animator.StringToHash("Base Layer.null") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("null", false);
        }
    }
    /// <summary>
    /// Finds the buttons and page objects, picks the open pose for the scene, and reads the entry
    /// table. If the XML resource is missing, the method returns before filling the per-category
    /// arrays and before setting lastPage.
    /// </summary>
    public void init()
    {
        nextPageb = transform.Find("next").gameObject;
        nextPageb.SetActive(false);
        previousb = transform.Find("previous").gameObject;
        previousb.SetActive(false);
        closeb = transform.Find("close").gameObject;
        closeb.SetActive(false);
        title = GameObject.Find("UI Root (2D)/Camera/Anchor/bookui/title").GetComponent<UILabel>();
        title.gameObject.SetActive(false);
        booktext = new GameObject[4][];
        booktext_p = new GameObject[4][];
        str_title = new string[4][];
        teachingOpenID = new int[4][];
        iconName = new string[4][];
        m_ani = GetComponent<Animator>();
        // The book starts in the idle animator state with st 5, meaning hidden.
        m_ani.SetBool("null", true);
        st = 5;
        // A set RankSceneManager.instance marks the rank scene, where the book opens at a
        // different pose.
        if (RankSceneManager.instance != null)
        {
            targetPos = new Vector3(-0.3147148f, 10.15449f, -19.81036f);
            targetRot = new Vector3(90f, 179.8942f, 360f);
        }
        else
        {
            targetPos = new Vector3(0.2849042f, 4.10789f, 3.002716f);
            targetRot = new Vector3(38.08553f, 0f, 0f);
        }
        targetScale = new Vector3(1f, 1f, 1f);
        // These are read before any move, so they hold the scene placement that the close flight
        // returns to.
        lastPos = transform.position;
        lastRot = transform.eulerAngles;
        lastScale = transform.localScale;

        p_type = -1;
        p_type_id = -1;

        stv_buttons = GetComponent<Stv_buttonSelect>();
        XMLParser parser = new XMLParser();

        TextAsset txtAsset = (TextAsset)Resources.Load("TeachingBook/label_s", typeof(TextAsset));
        if (txtAsset == null)
        {
            return;
        }
        node = parser.Parse(txtAsset.text);
        for (int i = 0; i < 4; i++)
        {
            // Each labeltype element i is one category, and its type children are that category's
            // entries; their count sizes all five arrays for i.
            XMLNodeList nodelist = node.GetNodeList("ROOT>0>labeltype>" + i + ">type");
            booktext[i] = new GameObject[nodelist.Count];
            booktext_p[i] = new GameObject[nodelist.Count];
            str_title[i] = new string[nodelist.Count];
            teachingOpenID[i] = new int[nodelist.Count];
            iconName[i] = new string[nodelist.Count];

            for (int j = 0; j < nodelist.Count; j++)
            {
                // Every entry needs objects named page{i}_{j} under both bookui and bookuiPreview,
                // active at this point; otherwise Find returns null and SetActive throws. Both
                // start hidden.
                booktext[i][j] = GameObject.Find("UI Root (2D)/Camera/Anchor/bookui/page" + i + "_" + j);
                booktext[i][j].SetActive(false);
                booktext_p[i][j] = GameObject.Find("UI Root (2D)/Camera/Anchor/bookuiPreview/page" + i + "_" + j);
                booktext_p[i][j].SetActive(false);
         
                // The openid, title and type attributes fill the parallel arrays at [i][j];
                // int.Parse throws if openid is not an integer.
                int teachid = int.Parse(node.GetValue("ROOT>0>labeltype>" + i + ">type>" + j + ">@openid"));

                teachingOpenID[i][j] = teachid;
                string str = node.GetValue("ROOT>0>labeltype>" + i + ">type>" + j + ">@title");
                str_title[i][j] = str;
                string icon = node.GetValue("ROOT>0>labeltype>" + i + ">type>" + j + ">@type");
                iconName[i][j] = icon;
            }
        }
        lastPage = 1;
    }
    /// <summary>
    /// Creates the tab objects each time the book opens, and toClose destroys them. The lists are
    /// built fresh, so destroyed entries are never reached.
    /// </summary>
    void initAllLabels()
    {
        list_label_b = new ArrayList();
        list_label_s = new ArrayList();
        for (int i = 0; i < 4; i++)
        {
            Transform trans = (Transform)Instantiate(trans_label_b);
            trans.parent = transform;
            // Category tabs are spaced 0.7 apart along x: category 0 sits at 1.055 and category 3
            // at -1.045.
            trans.localPosition = new Vector3(1.055f - 0.7f * i, 0.44f, 2.05f);
            trans.localEulerAngles = new Vector3(270, 0, 0);
            BookLabel_b b = trans.GetComponent<BookLabel_b>();
            b.init(str_label_b[i], i);
            list_label_b.Add(b);
            for (int j = 0; j < teachingOpenID[i].Length; j++)
            {
                trans = (Transform)Instantiate(trans_label_s);
                trans.parent = transform;
                // j % 6 lays entries out in six slots per page, 0.5 apart along z. Entry 5 sits at
                // 0.93, and entry 6 reuses entry 0's slot at -1.57; BookLabel_s.toShow decides
                // which page is visible.
                trans.localPosition = new Vector3(-1.75f, 0.41f, -1.57f + 0.5f * (j % 6));
                trans.localEulerAngles = new Vector3(270, 0, 0);
                BookLabel_s s = trans.GetComponent<BookLabel_s>();

                // Only in the rank scene does the tab for the requested entry (p_type, p_type_id)
                // receive its own indices as the last two arguments; every other tab gets -1, -1.
                if (RankSceneManager.instance != null)
                {
                    if ((i == p_type) && (j == p_type_id))
                    {
                        s.init(iconName[i][j], i, j, teachingOpenID[i][j], i, j);
                    }
                    else
                    {
                        s.init(iconName[i][j], i, j, teachingOpenID[i][j], -1, -1);
                    }
                }
                else
                {
                    s.init(iconName[i][j], i, j, teachingOpenID[i][j], -1,-1);
                }
                list_label_s.Add(s);

            }
        }
    }
    /// <summary>
    /// Every state except 5 counts as shown, including the flights in and out.
    /// </summary>
    public bool isShow()
    {
        if (st != 5)
        {
            return true;
        }
        return false;
    }
	public void setShow(bool isb)
	{
        this.gameObject.SetActive(isb);
    }
    /// <summary>
    /// Acts only from the hidden state, so calls made during a flight or while the book is open are
    /// ignored. It flies the book to the open pose through CollectFX with iTween scale and rotate,
    /// and Update waits for arrival in st 0.
    /// </summary>
    public void toShowOpen()
    {
        if (st == 5)
        {
            setShow(true);
            if (GameUi.instance != null)
            {
                GameUi.instance.setGameUiNoShowToBook(0);
            }
            c_fx = GetComponent<CollectFX>();
            c_fx.toStart(targetPos, 0.03f);
            iTween.scaleTo(this.gameObject, 1f, 0f, targetScale);
            iTween.rotateTo(this.gameObject, 1f, 0f, targetRot);
            st = 0;
        }
    }

    /// <summary>
    /// Works like toShowOpen() but also targets one entry, which becomes the selected category and
    /// entry and the preview target. A showing GameReady panel is closed and remembered so that it
    /// can be reopened on return.
    /// </summary>
    public void toShowOpen(int type,int type_id)
    {
        if (st == 5)
        {
            setShow(true);
            if (GameUi.instance != null)
            {
                GameUi.instance.setGameUiNoShowToBook(0);
            }
            c_fx = GetComponent<CollectFX>();
            c_fx.toStart(targetPos, 0.03f);
            iTween.scaleTo(this.gameObject, 1f, 0f, targetScale);
            iTween.rotateTo(this.gameObject, 1f, 0f, targetRot);
            st = 0;
            p_type = pageType = type;
            p_type_id = last_s_labelPage =type_id;

            book_b_index = p_type;
            book_s_index = p_type_id;
            if (GameReady.instance.isShow())
            {
                isGameReadyShow = true;
                GameReady.instance.click_closeb(null);
            }
        }

    }
    /// <summary>
    /// Selects a category tab and one of its entry tabs, computes maxPage, and shows that entry's
    /// page at once if the entry is open.
    /// </summary>
    void setLabelShow(int type, int type_id)
    {
        foreach (BookLabel_b item in list_label_b)
        {
            if (item.type == type)
            {
                item.toClick();
            }
        }
        int maxNum = getPageLabel_S_Num(type);
        // Six entries fit on a page: 8 entries give (7 / 6) + 1 = 2 pages and 6 give 1; 0 entries
        // also give 1, because -1 / 6 truncates to 0.
        maxPage = (maxNum - 1) / 6 + 1;
        // This only switches next on; it relies on earlier code having switched both page buttons
        // off.
        if (maxNum > 6)
        {
            nextPageb.SetActive(true);
        }

        // Clears the previous selection and hides all page objects before the new tab is clicked.
        resBookLabel_sSelect(type);
        BookLabel_s bls = null;
        foreach (BookLabel_s item in list_label_s)
        {
            if (item.type_id == type_id && item.type == type)
            {
                bls = item;

                item.toClick();
            }
        }

        // A locked entry stays selected with no page shown.
        if (bls != null)
        {
            if (bls.isOpen())
            {
                last_s_labelPage = type_id;
                toShowBookUiText();
            }
        }
    }
    void setLabel_bShow(bool isb)
    {
        foreach (BookLabel_b item in list_label_b)
        {
            item.setPanelShow(isb);
        }

    }
    /// <summary>
    /// Resets every category tab except the given one, leaving the chosen tab's state alone.
    /// </summary>
    void resBookLabel_bSelect(int type)
    {
        foreach (BookLabel_b item in list_label_b)
        {
            if (item.type != type)
            {
                item.toReset();
            }
        }
    }
    /// <summary>
    /// Hides every entry tab first, then lets each tab decide from the category and the current
    /// page whether to show; the first pass keeps tabs of other categories hidden.
    /// </summary>
    void setLabel_sShow(int type)
    {
        foreach (BookLabel_s item in list_label_s)
        {
            item.setShow(false);
        }
        foreach (BookLabel_s item in list_label_s)
        {
            item.toShow(type, page);
        }
    }
    /// <summary>
    /// Returns the last matching tab's index + 1, which equals the category's entry count because
    /// tabs are added in ascending index; it returns 0 when the category has none.
    /// </summary>
    int getPageLabel_S_Num(int type)
    {
        int res = 0;
        foreach (BookLabel_s item in list_label_s)
        {
            if (type == item.type)
            {
                res = item.type_id + 1;
            }
        }
        return res;
    }
    /// <summary>
    /// Besides resetting the category's tabs, this hides every page object of all categories and
    /// the title, so only the page shown afterwards is visible.
    /// </summary>
    void resBookLabel_sSelect(int type)
    {
        foreach (BookLabel_s item in list_label_s)
        {
            if (item.type == type)
            {
                item.toReset();
            }
        }
        for (int i = 0; i < booktext.Length; i++)
        {
            for (int j = 0; j < booktext[i].Length; j++)
            {
                booktext[i][j].SetActive(false);
                booktext_p[i][j].SetActive(false);
            }
        }
        title.gameObject.SetActive(false);
    }
    /// <summary>
    /// Starts a category on page 1 with no entry selected and both page buttons off; the following
    /// setLabelShow recomputes maxPage.
    /// </summary>
    void resPage(int type)
    {
        page = 1;
        pageType = type;
        maxPage = 0;
        last_s_labelPage = -1;
        nextPageb.SetActive(false);
        previousb.SetActive(false);
    }
    /// <summary>
    /// Shows the preview page when the selection equals the entry passed to toShowOpen(type,
    /// type_id) and the normal page otherwise, then sets the title from the XML title.
    /// </summary>
    void toShowBookUiText()
    {
        if (last_s_labelPage != -1)
        {
            if (p_type_id == last_s_labelPage && p_type == pageType)
            {
                booktext_p[pageType][last_s_labelPage].SetActive(true);
            }
            else
            {
                booktext[pageType][last_s_labelPage].SetActive(true);
            }
            title.gameObject.SetActive(true);
            title.text = str_title[pageType][last_s_labelPage];
        }
    }
    /// <summary>
    /// Runs only while the book is open (st 2), so Escape or the close tag does nothing in other
    /// states. The tabs are destroyed here and rebuilt by initAllLabels on the next open; updateAni
    /// finishes the closing once the close clip ends.
    /// </summary>
    void toClose()
    {
        if (st != 2)
        {
            return;
        }
        if (GameUi.instance != null)
        {
            GameUi.instance.setMaskShow(false);
        }

        resBookLabel_sSelect(pageType);
        m_ani.SetBool("close", true);


        foreach (BookLabel_b item in list_label_b)
        {
            Destroy(item.gameObject);
        }
        foreach (BookLabel_s item in list_label_s)
        {
            Destroy(item.gameObject);
        }
        closeb.SetActive(false);
        previousb.SetActive(false);
        nextPageb.SetActive(false);

        st = 3;
        
    }
    /// <summary>
    /// Blocks book input while newTeaching.isTeaching holds, while Taskinshop or GameShop shows, or
    /// while the game is paused, won or showing ExitBox. The pause, win and ExitBox checks are
    /// skipped when that instance is absent.
    /// </summary>
    bool isCanClick()
    {
        if (newTeaching.instance.isTeaching() || Taskinshop.instance.isShow() || GameShop.instance.isShow())
        {
            return false;
        }
        if (GamePause.instance != null)
        {
            if (GamePause.instance.isPause())
            {
                return false;
            }
        }
        if (GameManager.instance != null)
        {
            if (GameManager.instance.isGameWin)
            {
                return false;
            }
        }
       
        if (ExitBox.instance != null)
        {
            if (ExitBox.instance.isShow())
            {
                return false;
            }
        }
        return true;
    }
	// Update is called once per frame
	void Update () {
        // Animation checks run before the state switch, so a state that updateAni enters is
        // handled by the switch in the same frame.
        updateAni();
        switch (st)
        {
            case 0:
                if (c_fx != null)
                {
                    // On arrival the book snaps exactly to the target, stops CollectFX and starts
                    // the open clip; updateAni finishes the opening.
                    if (c_fx.isMoveToTarget())
                    {
                        transform.position = targetPos;
                        c_fx.enabled = false;
                        st = 1;
                        m_ani.SetBool("open", true);
                    }
                }
                break;

            case 4:
                if (c_fx != null)
                {
                    if (c_fx.isMoveToTarget())
                    {
                        // The return flight is finished: restore the pose and the other UI, reopen
                        // in the rank scene the GameReady panel that toShowOpen(type, type_id)
                        // closed, then hide and become reusable at st 5.
                        transform.position = lastPos;
                        if (GameUi.instance != null)
                        {
                            // setGameUiNoShowToBook receives 255 here and 0 when the book opens.
                            GameUi.instance.setGameUiNoShowToBook(255);
                        }
                        if (RankSceneManager.instance !=null)
                        {
                            RankSceneManager.instance.setRsUiShow(true);
                            if (isGameReadyShow)
                            {
                                RankSceneManager.instance.toShowLastGameReady();
                                isGameReadyShow = false;
                            }
                        }
                        setShow(false);
                        st = 5;
                    }
                }
                break;

        }
        // Escape is read in every state (toClose guards itself through st), the arrows only once
        // the book is open (st 2).
        if (isCanClick())
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                toClose();
            }
            else if (st == 2 && Input.GetKeyUp(KeyCode.LeftArrow))
            {
                // The cursor wraps around: left from category 0 goes to the last category (Count -
                // 1 = 3), and right past the last returns to 0. The new category starts on page 1
                // with entry 0 selected.
                book_b_index--;
                if (book_b_index < 0)
                {
                    book_b_index = list_label_b.Count - 1;
                }
                BookLabel_b item = (BookLabel_b)(list_label_b[book_b_index]);
                resBookLabel_bSelect(item.type);
                resPage(item.type);
                setLabelShow(item.type, 0);

                setLabel_sShow(item.type);
                book_s_index = 0;
            }
            else if (st == 2 && Input.GetKeyUp(KeyCode.RightArrow))
            {
                book_b_index++;
                if (book_b_index > (list_label_b.Count - 1))
                {
                    book_b_index = 0;
                }
                BookLabel_b item = (BookLabel_b)(list_label_b[book_b_index]);

                resBookLabel_bSelect(item.type);
                resPage(item.type);
                setLabelShow(item.type, 0);

                setLabel_sShow(item.type);
                book_s_index = 0; 
            }
            else if (st == 2 && Input.GetKeyUp(KeyCode.UpArrow))
            {
                book_s_index--;
                if (book_s_index < 0)
                {
                    // Up and down wrap over the entries of the cursor's category, using booktext's
                    // length as the entry count; checkBook_S_Stv then turns the page and selects
                    // the entry.
                    book_s_index = booktext[book_b_index].Length - 1;
                }
                checkBook_S_Stv();
            }
            else if (st == 2 && Input.GetKeyUp(KeyCode.DownArrow))
            {
                book_s_index++;
                if (book_s_index > (booktext[book_b_index].Length - 1))
                {
                    book_s_index = 0;
                }
                checkBook_S_Stv();
            }
            if (Input.GetMouseButtonUp(0))
            {
                Vector3 mousePos = Input.mousePosition;
                // All hits within 25 units are handled in one pass, so a single click can act on
                // several tagged objects.
                Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
                Ray ray = mainCamera.ScreenPointToRay(mousePos);
                RaycastHit[] hits = Physics.RaycastAll(ray, 25f);

                foreach (RaycastHit item in hits)
                {
                    if (item.transform.gameObject.CompareTag("book_b_label"))
                    {
                        BookLabel_b label_b = item.transform.GetComponent<BookLabel_b>();
                        resBookLabel_bSelect(label_b.type);
                        resPage(label_b.type);
                        setLabelShow(label_b.type, 0);

                        setLabel_sShow(label_b.type);
                        book_b_index = label_b.type;
                        book_s_index = 0;
                    }
                    if (item.transform.gameObject.CompareTag("book_s_nextpage"))
                    {
                        // page stops at maxPage, and reaching it swaps the buttons so that only
                        // previous shows. lastPage is saved even when the page did not move.
                        if (page < maxPage)
                        {
                            page++;
                            if (page == maxPage)
                            {
                                nextPageb.SetActive(false);
                                previousb.SetActive(true);
                            }
                        }
                        lastPage = page;
                        setLabel_sShow(pageType);
                    }

                    if (item.transform.gameObject.CompareTag("book_s_previous"))
                    {
                        if (page > 1)
                        {
                            page--;
                            if (page == 1)
                            {
                                nextPageb.SetActive(true);
                                previousb.SetActive(false);
                            }
                        }
                        lastPage = page;
                        setLabel_sShow(pageType);
                    }
                    if (item.transform.gameObject.CompareTag("book_s_label"))
                    {
                        BookLabel_s label_s = item.transform.GetComponent<BookLabel_s>();
                        // Clicking the entry already shown returns from Update, which skips any
                        // remaining hits.
                        if (last_s_labelPage == label_s.type_id)
                        {
                            return;
                        }
                        // Next or pre is picked by comparing indices, and the new page appears
                        // when that clip ends, through updateAni calling toShowBookUiText. From -1
                        // after a category change, any entry counts as next.
                        if (label_s.isOpen())
                        {
                            resBookLabel_sSelect(pageType);
                            if (last_s_labelPage < label_s.type_id)
                            {
                                m_ani.SetBool("next", true);
                            }
                            else if (last_s_labelPage > label_s.type_id)
                            {
                                m_ani.SetBool("pre", true);
                            }
                            last_s_labelPage = label_s.type_id;
                            book_s_index = label_s.type_id;
                            label_s.toClick();
                        }

                    }
                    if (item.transform.gameObject.CompareTag("book_close"))
                    {
                        toClose();
                    }
                }
            }
        }
	}
    /// <summary>
    /// Moves the entry list to the page holding book_s_index: an index of 6 or more steps one page
    /// forward and any lower index steps one page back, each bounded by maxPage and 1. With two
    /// pages, going down from 5 to 6 moves to page 2, and so does wrapping up from 0 to the last
    /// entry.
    /// </summary>
    void checkBook_S_Stv()
    {
        if (book_s_index >= 6)
        {
            if (page < maxPage)
            {
                page++;
                if (page == maxPage)
                {
                    nextPageb.SetActive(false);
                    previousb.SetActive(true);
                }
            }
            lastPage = page;
            setLabel_sShow(pageType);
        }
        else if (book_s_index < 6)
        {
            if (page > 1)
            {
                page--;
                if (page == 1)
                {
                    nextPageb.SetActive(true);
                    previousb.SetActive(false);
                }
            }
            lastPage = page;
            setLabel_sShow(pageType);
        }
        BookLabel_s label_s = null;
        foreach (BookLabel_s item in list_label_s)
        {
            // Matches type against book_b_index, the category cursor, and type_id against the
            // entry cursor.
            if ((item.type == book_b_index) && (item.type_id == book_s_index))
            {
                label_s = item;
            }
        }
        if (label_s != null)
        {
            if (label_s.isOpen())
            {
                resBookLabel_sSelect(pageType);
                if (last_s_labelPage < label_s.type_id)
                {
                    m_ani.SetBool("next", true);
                }
                else if (last_s_labelPage > label_s.type_id)
                {
                    m_ani.SetBool("pre", true);
                }
                last_s_labelPage = label_s.type_id;
            }
            // toClick_stv runs for a locked entry too; only the page change and the animation
            // require the entry to be open.
            label_s.toClick_stv();
        }
    }
}
