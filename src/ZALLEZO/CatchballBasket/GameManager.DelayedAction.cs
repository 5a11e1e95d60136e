/*
 * Declares a nested delegate type in GameManager for methods taking no arguments and returning
 * nothing.
 */
namespace ZALLEZO.CatchballBasket
{
    public partial class GameManager : GameProperties ,IGameCallbacks,ITweenListener
    {
        public delegate void DelayedAction();
    }
}
