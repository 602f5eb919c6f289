using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Has no behaviour of its own; Start and Update are empty.
/// </summary>
public class MiniGame_4_UI : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
