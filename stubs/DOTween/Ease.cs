// Stand-in for DOTween (DG.Tweening), which no registry here serves: a small working replacement with only what this project calls.
namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>
        /// The default, which eases out quadratically.
        /// </summary>
        Unset,
        Linear,
    }
}
