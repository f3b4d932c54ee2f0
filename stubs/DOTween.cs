// Stand-in for the DOTween tweening plug-in: shouchong_manager names its namespace and calls nothing in it.
namespace DG.Tweening
{
}
