/*
 * Builds and runs the mini-game selection menu. Init creates one button per entry in
 * GameStatusData.MiniGameName and wires each to MiniGameMove with its index; MiniGameMove maps
 * that index to a game state and ends the button event. When UserManager.isEvnet is set, the
 * event's chosen game gets the event button style at the top, and the banner is filled from
 * NowEventData. The class also places the current light model, and opens an event status window
 * after fetching event data from the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniGameSelect_UI : MonoBehaviour
{
	public Transform LightPos;
	public BatteryManager battery;


	public GameObject   MiniGameButton_Normal;
	public GameObject   MiniGameButton_Event;
	public Transform   MiniGameButtonParent;

	public GameObject EventStatusPrefab;
	public GameObject EventButton;
	public Text EventBannerLeftName;
	public Text EventBannerRightName;

	/// <summary>
	/// Static, so one counter is shared by every instance; Update adds each frame's time and
	/// nothing here resets it.
	/// </summary>
	public static double MiniGameSub = 0;

	public void Init()
	{
		EventData data = SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().NowEventData;
		int NowEventGame = data.select_game;

		if( !UserManager.isEvnet )
		{
			for( int i = 0 ; i < GameStatusData.MiniGameName.Length ; i++ )
			{
				var obj = Instantiate( MiniGameButton_Normal , MiniGameButtonParent ) ;

				// Copies the loop index so each listener captures its own value; capturing i
				// directly would give every button the value i has after the loop ends.
				int id = i;
				obj.GetComponent<ButtonSystem>().Event.AddListener( () => { MiniGameMove(id); });

				obj.transform.Find( "Text" ).GetComponent<Text>().LocalizeTextSet(GameStatusData.MiniGameName[ i ]);

				// During the tutorial, the button for index 1 is moved to the front and gets 2
				// added to its ButtonSystem id list.
				if( id == 1 && SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() ){
					obj.transform.SetSiblingIndex(0);
					obj.GetComponent<ButtonSystem>().id.Add(2);
				}

				obj.SetActive(true);
			}
			EventButton.SetActive( false );
		}
		else
		{
			for( int i = 0 ; i < GameStatusData.MiniGameName.Length ; i++ )
			{
				// If select_game matches no index, every game gets the normal button style.
				if( i == NowEventGame ){
					var obj = Instantiate( MiniGameButton_Event , MiniGameButtonParent ) ;
					int id = i;
					obj.GetComponent<ButtonSystem>().Event.AddListener( () => { MiniGameMove(id); });

					obj.transform.Find( "Text" ).GetComponent<Text>().LocalizeTextSet(GameStatusData.MiniGameName[ i ]);

					obj.transform.SetSiblingIndex(0);
					obj.SetActive(true);
				}else{
					var obj = Instantiate( MiniGameButton_Normal , MiniGameButtonParent ) ;

					int id = i;
					obj.GetComponent<ButtonSystem>().Event.AddListener( () => { MiniGameMove(id); });

					obj.transform.Find( "Text" ).GetComponent<Text>().LocalizeTextSet(GameStatusData.MiniGameName[ i ]);

					obj.SetActive(true);
				}
			}
			//バナー
			EventButton.SetActive( true );
			// join_team_strings must hold at least two entries for these two lookups.
			EventButton.GetComponent<SpriteChange>().Change( data.event_type );
			EventBannerLeftName.LocalizeTextSet( data.join_team_strings[0] );
			EventBannerRightName.LocalizeTextSet( data.join_team_strings[1] );
		}
	}


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		MiniGameSub += Time.deltaTime;
	}

	/// <summary>
	/// Ids outside 0 to 4 change no state, but ButtonEventEnd still runs.
	/// </summary>
	public void MiniGameMove( int id )
	{
		switch( id )
		{
			case 0:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange( GameStateManager.eGameState.MiniGame_1 ) ;
				break;
			case 1:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange( GameStateManager.eGameState.MiniGame_2 ) ;
				break;
			case 2:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange( GameStateManager.eGameState.MiniGame_3 ) ;
				break;
			case 3:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange( GameStateManager.eGameState.MiniGame_4 ) ;
				break;
			case 4:
				SingletonMonoBehaviour<GameStateManager>.Instance.StateChange( GameStateManager.eGameState.MiniGame_5 ) ;
				break;
		}
		ButtonSystem.ButtonEventEnd();
	}
	public void LightModelSet()
	{
		// The Resources path comes from column 5 of the LightModel CSV row for NowLight, and the
		// model is parented under LightPos.
		var obj = Instantiate( Resources.Load<GameObject>( "LightModel/" + CSVLoad.CSVData[ "LightModel" ].GetNoData( UserManager.userdata.NowLight ) [ 5 ] ) , LightPos );
		obj.GetComponent<MainObject>().Init( UserManager.userdata.NowLightColor ) ;

		if( UserManager.userdata.NowLight == 1 )//強い明かり
		{
			obj.transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f ) ;
		}

		// Only a battery time of exactly zero switches the light off.
		if( battery.GetBatteryTime() == 0 )
		{
			obj.GetComponent<MainObject>().LightOff() ;
		}
	}

	public void EventStatusOpen()
	{
		//通信中
		if( ConnectingManager.connectingManager.isConnecting() ){ return ; }

		StartCoroutine( EventStatusOpenCor() );
	}

	IEnumerator EventStatusOpenCor()
	{
		SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().EventEventGet();
		// EventEventGet starts the request, and the window waits until connecting has finished
		// before it reads NowEventData.
		yield return new WaitWhile( () => { return ConnectingManager.connectingManager.isConnecting(); });
		
		// On cancel, no window opens and ButtonEventEnd is not called.
		if( ConnectingManager.ConnectingCancel ) yield break;

		var obj = Instantiate( EventStatusPrefab );
		obj.GetComponent<EventStatus>().Init( 0, SingletonMonoBehaviour<GameStateManager>.Instance.GetComponent<UserManager>().NowEventData );
		ButtonSystem.ButtonEventEnd();

	}
}
