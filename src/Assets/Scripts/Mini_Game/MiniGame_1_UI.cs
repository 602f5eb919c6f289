using UnityEngine;
using UnityEngine.UI;


public class MiniGame_1_UI : MonoBehaviour
{
	public RawImage ScrollBack;

	private MiniGame_1 main;
	private float RectX;



	// Start is called before the first frame update
	void Start()
	{
		var GameInstans = GameStateManager.GetGameInstans();
		main = GameInstans.GetComponent<MiniGame_1>();
		RectX = 0.0f;
	}

	// Update is called once per frame
	void Update()
	{
		if(main){
			// The background scrolls with tire speed, at most 0.1 UV per frame. A tireRate of 20
			// at 60 fps moves about 0.006.
			var Rate = main.GetRate() / 2000.0f;
			var speed = Mathf.Clamp(Rate, 0.0f, 0.1f);
			RectX += speed;
			ScrollBack.uvRect = new Rect(RectX, 0.0f, 1.0f, 1.0f);
		}
		else{
			// Looks the game up again every frame until it is found.
			var GameInstans = GameStateManager.GetGameInstans();
			main = GameInstans.GetComponent<MiniGame_1>();
		}
	}
}
