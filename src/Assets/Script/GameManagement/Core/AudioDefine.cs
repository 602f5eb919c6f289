/// <summary>
/// 音の定義の名前空間（PictureMenu_UI が using するだけ）
/// </summary>
namespace AudioDefine
{
}
