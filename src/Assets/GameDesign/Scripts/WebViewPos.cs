using UnityEngine;

/// <summary>
/// Measures gaps between a target rect's edges and four marker rects, scaled from a 1920x1080
/// layout.
/// </summary>
public class WebViewPos : MonoBehaviour {
	[HideInInspector]
	public RectTransform Target;
	public RectTransform Top;
	public RectTransform Bottom;

	public RectTransform Left;
	public RectTransform Right;

	public RectTransform Test;

	//シングルトン
	public static WebViewPos instans;

	private void Awake()
	{
		// The last instance to wake is the one the static field holds.
		instans = this;
		return;
	}

	public void SetTaeget(RectTransform target)
	{
		Target = target;
	}

	public float GetTop()
	{
		// The top edge is y plus half the height, e.g. y 0, height 600, Top at 540 gives 240,
		// doubled on a 2160-pixel screen.
		return Mathf.Abs(Target.localPosition.y + Target.sizeDelta.y / 2 - Top.localPosition.y) * (Screen.height / 1080.0f);
	}
	public float GetBottom()
	{
		return Mathf.Abs(Target.localPosition.y - Target.sizeDelta.y / 2 - Bottom.localPosition.y) * (Screen.height / 1080.0f);
	}

	public float GetLeft()
	{
		return Mathf.Abs(Target.localPosition.x - Target.sizeDelta.x / 2 - Left.localPosition.x) * (Screen.width / 1920.0f);
	}
	public float GetRight()
	{
		return Mathf.Abs(Target.localPosition.x + Target.sizeDelta.x / 2 - Right.localPosition.x) * (Screen.width / 1920.0f);
	}

	// Use this for initialization
	void Start () {
		
	}

	public void testset()
	{
		// Negative max offsets pull Test's right and top edges inward by these gaps.
		Test.offsetMax = new Vector2(-GetRight(), -GetTop());
		Test.offsetMin = new Vector2(GetLeft(), GetBottom());
	}
	// Update is called once per frame
	void Update () {
		
	}
}
