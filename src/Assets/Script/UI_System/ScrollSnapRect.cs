/*
 * A horizontal pager driven by polling the pointer in Update. A press records the pointer x and
 * the container x. Holding moves the container by the pointer's offset from the press. Release
 * picks a target page and turns on a lerp that later frames ease toward. Page n sits at container
 * x = -n × pageWidth, and every chosen page is clamped to the container's child count.
 */
using UnityEngine;

/// <summary>
/// ページ単位で止まる横スクロール(フォトのフレーム選択)
/// 指でドラッグした分だけ中身が動き、離すと一番近いページ(速いフリックなら隣のページ)へ寄っていく
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
    // ページを並べた中身(子がページ)
    public RectTransform container;
    // 1ページの幅
    public float pageWidth = 1080f;
    // 速いフリックとみなす時間(秒)と距離
    public float fastSwipeThresholdTime = 0.3f;
    public float fastSwipeThresholdDistance = 100f;
    // ページへ寄る速さ
    public float decelerationRate = 10f;

    // ページへ寄っている間true
    [HideInInspector] public bool _lerp;
    private float _lerpTo;
    private int _currentPage;

    private bool _dragging;
    private float _timeStamp;
    private float _startPointer;
    private float _startPosition;

    void Update()
    {
        // 寄せは指を離した次のフレームから(_lerpが1フレームは立つように)
        if (_lerp)
        {
            // Each frame moves a fraction of the remaining gap, so the motion slows as it nears
            // the page; for example, rate 10 at 1/60 s covers 1/6 of the gap. Within 0.5 px it
            // snaps to the target and stops, because the plain lerp alone never lands exactly.
            float x = Mathf.Lerp(container.anchoredPosition.x, _lerpTo, decelerationRate * Time.deltaTime);
            if (Mathf.Abs(x - _lerpTo) < 0.5f)
            {
                x = _lerpTo;
                _lerp = false;
            }
            container.anchoredPosition = new Vector2(x, container.anchoredPosition.y);
        }

        // A new press cancels any running snap, so the drag starts from wherever the container is
        // now.
        if (Input.GetMouseButtonDown(0))
        {
            // ドラッグ開始
            _dragging = true;
            _lerp = false;
            _timeStamp = Time.time;
            _startPointer = Input.mousePosition.x;
            _startPosition = container.anchoredPosition.x;
        }
        else if (_dragging && Input.GetMouseButton(0))
        {
            // Position follows the total pointer offset from the press, not per-frame steps, so no
            // drift builds up.
            container.anchoredPosition = new Vector2(_startPosition + Input.mousePosition.x - _startPointer, container.anchoredPosition.y);
        }
        else if (_dragging)
        {
            // ドラッグ終了
            _dragging = false;
            float difference = Input.mousePosition.x - _startPointer;
            // A fast flick is under fastSwipeThresholdTime and over fastSwipeThresholdDistance. It
            // moves one page from the current page even if another page is nearer. Dragging left
            // (a negative difference) goes to the next page.
            if (Time.time - _timeStamp < fastSwipeThresholdTime && Mathf.Abs(difference) > fastSwipeThresholdDistance)
            {
                LerpToPage(_currentPage + (difference < 0 ? 1 : -1));
            }
            else
            {
                LerpToPage(GetNearestPage());
            }
        }
    }

    /// <summary>
    /// ページへ寄せ始める
    /// </summary>
    private void LerpToPage(int page)
    {
        _currentPage = Mathf.Clamp(page, 0, container.childCount - 1);
        _lerpTo = -_currentPage * pageWidth;
        _lerp = true;
    }

    /// <summary>
    /// 今の位置に一番近いページ
    /// </summary>
    public int GetNearestPage()
    {
        // Rounds to the nearest page. For example, with width 1080, x = -1700 gives 1.574+0.5 → 2,
        // while x = -1500 gives 1.389+0.5 → 1.
        return Mathf.Clamp(Mathf.FloorToInt(-container.anchoredPosition.x / pageWidth + 0.5f), 0, container.childCount - 1);
    }
}
