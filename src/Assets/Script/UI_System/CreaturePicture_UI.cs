/*
 * Shows a paged catalogue of creatures, eight per page, split across two printed page labels.
 * CreatureGetList asks the server which creatures the player owns and stores their numbers. Init
 * fills the eight slots from GameStatusData.ReleaseCreature: owned entries show their sprite and
 * open a detail view, and the rest show a question sprite. While the detail view is hidden, Update
 * reads mouse flicks and turns pages through the same arrow handlers. If Init runs before the
 * server reply arrives, every slot shows as unowned and the percentage reads 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;

public class CreaturePicture_UI : MonoBehaviour
{
    public Text Page1;
    public Text Page2;

    public GameObject RightArrow;
    public GameObject LeftArrow;

    /// <summary>
    /// Zero-based page index; page n covers creature numbers n*8+1 to n*8+8.
    /// </summary>
    int NowPage = 0;

    public Sprite QuestionSprite;

    public Text PercentText;
    /// <summary>
    /// Numbers of creatures the player owns, taken from the server reply; Init checks each slot
    /// against it and uses its size for the percentage.
    /// </summary>
    private List<int>CreaturePictureList = new List<int>();

    public GameObject ViewObj;
    public GameObject ViewBlackOut;
    public Text ViewNoText;
    public Text ViewNameText;
    public Text ViewRareText;
    public Text ViewCoinText;
    public Text ViewLightText;
    public Text ViewColorText;
    public Image ViewCreatureImage;

    public List<GameObject> CreatureList = new List<GameObject>();
    private Vector3 touchStartPos = Vector3.zero;
    private Vector3 touchEndPos = Vector3.zero;


    public void CreatureGetList()
    {
        StartCoroutine(Common.SendData(new Creature_GetList(), CreatureGetListRequest));
    }
    public void CreatureGetListRequest(string Request)
    {
        Creature_GetList data = JsonConvert.DeserializeObject<Creature_GetList>(Request);
        // On an error reply the previous list is kept unchanged.
        if( data.ErrorCheck() ) return;

        CreaturePictureList = new List<int>();
        CreaturePictureList = data.Type.getList;
    }

    //クエスチョン
    public void QuestionButton()
    {
        ButtonSystem.ButtonEventEnd();
    }
    //ページ切り替え
    public void RightArrowButton()
    {
        // With 20 released creatures, page 0 gives NextPageNo 8 < 20, so page 1 opens; from page
        // 2, NextPageNo is 24, so nothing changes.
        int NextPage = NowPage+1;
        int NextPageNo = NextPage * 8;
        if( GameStatusData.ReleaseCreature.Count > NextPageNo )
        {
            StartCoroutine( Init( NextPage ));
            SingletonMonoBehaviour< AudioManager >.Instance.PlaySound_SE( "SE_Page" ) ;
        }
        ButtonSystem.ButtonEventEnd();
    }
    public void LeftArrowButton()
    {
        int NextPage = NowPage-1;
        int NextPageNo = NextPage * 8;
        // From page 0 this gives -8, which fails the test, so the page stays.
        if( -1 < NextPageNo )
        {
            StartCoroutine( Init( NextPage ));
            SingletonMonoBehaviour< AudioManager >.Instance.PlaySound_SE( "SE_Page" ) ;
        }
        ButtonSystem.ButtonEventEnd();
    }
    void ArrowActiveSet()
    {
        int NowPageNo = NowPage * 8;

        LeftArrow.SetActive( true );
        RightArrow.SetActive( true );

        if( NowPageNo == 0 ) LeftArrow.SetActive( false );
        // The right arrow hides once the current page reaches the end; with 16 creatures on page
        // 1, 8+8 = 16 >= 16.
        if( GameStatusData.ReleaseCreature.Count <= (NowPageNo+8) ) RightArrow.SetActive( false );
    }
    //生き物を画面に表示
    public void CreatureSelectButton( int no )
    {
        // Columns read from this CSV row: 1 name key, 2 LightModel row, 4 rarity index, 5
        // space-separated colour indices, 7 motion index.
        string[] CreatureData = CSVLoad.CSVData[ "Creature" ].GetNoData( no );
        
        ViewNoText.text = "No." + no.ToString("000");
        
        ViewNameText.LocalizeTextSet(CreatureData[ 1 ]);
        
        // Japanese names may hold line breaks for narrow slots, so the pieces are joined into one
        // line for the detail view.
        if( LocalizeLoad.NowLanguage == LocalizeLoad.eLanguage.Japanese )
        {
            string TextName = string.Empty;
            string [] CutName = ViewNameText.text.Split('\n');

            for( int i = 0 ; i < CutName.Length ; i++ )
            {
                TextName += CutName[i];
            }
            ViewNameText.text = TextName;
        }

        ViewRareText.LocalizeTextSet(GameStatusData.RareName[ int.Parse(CreatureData[4]) ]);
        
        ViewCoinText.text = GameStatusData.RareCoin[ int.Parse(CreatureData[4]) ].ToString() + " " + TextExtension.localize("コイン") ;
        ViewCoinText.LocalizeFontSet();

        ViewLightText.LocalizeTextSet(CSVLoad.CSVData[ "LightModel" ].GetNoData( int.Parse( CreatureData[ 2 ] ) )[ 6 ]);
        
        string [] ColorString = CreatureData[ 5 ].Split(' ');
        // A single colour uses its own index, so "2" gives 2; several colours, as in "1 3", all
        // map to ColorName entry 7.
        int No = ColorString.Length == 1 ? int.Parse( ColorString[0] ) : 7;
        ViewColorText.LocalizeTextSet(GameStatusData.ColorName[ No ]);

        ViewCreatureImage.sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.CreatureSpriteGet( no );
        // The image's position, rotation and scale are reset to fixed values, so each opened
        // creature starts from the same pose before any motion plays.
        ViewCreatureImage.transform.localPosition = new Vector3( -307, -109, 0 );
        ViewCreatureImage.transform.localEulerAngles = new Vector3( 0, 0, 0 );
        ViewCreatureImage.transform.localScale = new Vector3( 1, 1, 1 );
        // Old listeners are cleared so that a tap replays only this creature's motion and not also
        // those of creatures viewed earlier.
        ViewCreatureImage.GetComponent<ButtonSystem>().Event.RemoveAllListeners() ;
        ViewCreatureImage.GetComponent<ButtonSystem>().Event.AddListener( () => { ViewCreatureMotion( int.Parse( CreatureData[7] ) );});

        ViewObj.SetActive( true );
        ViewBlackOut.SetActive( true );

        // The first motion starts after a 0.15 second delay instead of in the same frame the view
        // opens.
        StartCoroutine( ViewCreatureMotionCor( int.Parse( CreatureData[7] ) ) );

        ButtonSystem.ButtonEventEnd();
    }
    //モーションを画面に表示
    IEnumerator ViewCreatureMotionCor( int no )
    {
        yield return new WaitForSeconds( 0.15f );
        ViewCreatureMotion( no );
    }
    public void ViewCreatureMotion( int no )
    {
        // The motion index picks one of the MotionSetting components on the image, in the order
        // GetComponents returns them.
        var Mot = ViewCreatureImage.GetComponents<MotionSetting>();
        Mot[no].StartMove();
        ButtonSystem.ButtonEventEnd();
    }
    //画面消す
    public void PictureBackButton()
    {
        ViewObj.SetActive( false );
        ViewBlackOut.SetActive( false );
        ButtonSystem.ButtonEventEnd();
    }

    /// <summary>
    /// Runs as a coroutine from the arrow handlers, and it sets NowPage before anything else reads
    /// it.
    /// </summary>
    public IEnumerator Init( int page )
    {
        NowPage = page;
        int StartIndex = NowPage * 8;

        CSVLoad CreatureData = CSVLoad.CSVData["Creature"];
        int CreatureLength = GameStatusData.ReleaseCreature.Count;

        for( int i = 0 ; i < 8 ; i++ )
        {
            // CreatureNo is the zero-based position and No is the one-based creature number, so on
            // page 1, slot 0 is creature 9.
            int CreatureNo = StartIndex + i;
            int No = CreatureNo+1;

            // A slot is filled only if its position is below the released count and that exact
            // number is in ReleaseCreature; otherwise it is blanked.
            if( CreatureLength > CreatureNo && GameStatusData.ReleaseCreature.Contains( No ) )
            {
                string[] Data = CreatureData.GetNoData( No );
                Image Icon = CreatureList[i].transform.Find("Image").GetComponent<Image>();
                Text CreatureNoText = CreatureList[i].transform.Find("No").GetComponent<Text>();
                Text CreatureNameText = CreatureList[i].transform.Find("Name").GetComponent<Text>();
                ButtonSystem B = Icon.GetComponent< ButtonSystem >();
                B.Event.RemoveAllListeners();

                if( CreaturePictureList.Contains( No ) )
                {
                    Icon.sprite = SingletonMonoBehaviour<AssetBundleManager>.Instance.CreatureSpriteGet( No );
                    B.Event.AddListener( () => { CreatureSelectButton( No ); });
                }
                else
                {
                    Icon.sprite = QuestionSprite;
                    B.Event.AddListener( () => { QuestionButton(); });
                }
                
                // Alpha goes back to 1 because blank slots set it to 0.
                Icon.color = new Color( 1, 1, 1, 1 );
                CreatureNameText.LocalizeTextSet(Data[ 1 ]);
                CreatureNoText.text = "No." + No.ToString("000");
            }
            else
            {
                Image Icon = CreatureList[i].transform.Find("Image").GetComponent<Image>();
                Text CreatureNoText = CreatureList[i].transform.Find("No").GetComponent<Text>();
                Text CreatureNameText = CreatureList[i].transform.Find("Name").GetComponent<Text>();
                ButtonSystem B = Icon.GetComponent< ButtonSystem >();

                Icon.sprite = null;
                // A transparent, sprite-less icon with no listeners makes an empty slot invisible
                // and inert.
                Icon.color = new Color( 1, 1, 1, 0 );
                
                B.Event.RemoveAllListeners();

                CreatureNameText.text = string.Empty;
                CreatureNoText.text = string.Empty;
            }
        }

        // Arrows and labels are set one frame after the slots are filled.
        yield return null;
        ArrowActiveSet();

        // Each eight-entry page counts as two printed pages: 20 creatures give ceil(2.5)*2 = 6, so
        // page 1 shows "3/6" and "4/6".
        float maxPage = Mathf.Ceil( CreatureLength / 8.0f) * 2;
        Page1.text = ((NowPage+1)*2-1).ToString() + "/" + maxPage.ToString();
        Page2.text = ((NowPage+1)*2).ToString() + "/" + maxPage.ToString();

        float have = CreaturePictureList.Count;
        // The division uses floats and the cast cuts off the fraction: owning 7 of 20 gives 35%.
        int percent = (int)(have / CreatureLength * 100);
        PercentText.text = percent.ToString() + "%";

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Flicks are ignored while the detail view is open, so swiping there does not turn
        // catalogue pages.
        if(!ViewObj.activeSelf)
        {
            Flick();
        }
    }

    //フリック処理
    void Flick()
    {
        if( Input.GetKeyDown( KeyCode.Mouse0 ) )
        {   
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }
        if( Input.GetKeyUp( KeyCode.Mouse0 ) )
        {   
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            GetDirection();
        }

    }

    //反対斜め方向じゃなきゃいらない
    void GetDirection()
    {
        // touchStartPos is still zero until the first press is recorded, so a release with no
        // recorded press is dropped.
        if(touchStartPos == Vector3.zero) return;

        float directionX = touchEndPos.x - touchStartPos.x;
        float directionY = touchEndPos.y - touchStartPos.y;
        string direction = string.Empty;

        //なにフリックかな
        if (Mathf.Abs(directionY) < Mathf.Abs(directionX))
        {
            //右フリック
            if (30 < directionX)
            {
                direction = "right";
            }
            //左フリック
            else if (-30 > directionX)
            {
                direction = "left";
            }
        }
        else if (Mathf.Abs(directionX) < Mathf.Abs(directionY))
        {
            //上フリック
            if (30 < directionY)
            {
                direction = "up";
            }
            //下フリック
            else if (-30 > directionY)
            {
                direction = "down";
            }
        }
        else
        {
            direction = "touch";
        }

        switch (direction)
        {
            case "up":
                Debug.Log("上フリック");
                break;
            case "down":
                Debug.Log("下フリック");
                break;
            // Pages turn like a book: a rightward flick goes back one page and a leftward flick
            // goes forward.
            case "right":
                Debug.Log("右フリック");
                //戻る
                LeftArrowButton();
                break;
            case "left":
                Debug.Log("左フリック");
                //進む
                RightArrowButton();
                break;
            case "touch":
                break;
        }
    }

}
