using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    /// <summary>
    /// Receives the taps of the on-screen buttons. Contents buttons pass their item index, and
    /// ball buttons their own RectTransform too.
    /// </summary>
    public interface IGameCallbacks
    {
        void OnClick(int index, FindComponent.ButtonId type, RectTransform ballBtnRectT);
        void OnClick(int index, FindComponent.ButtonId button);
        void OnClick(FindComponent.ButtonId type);
    }
}
