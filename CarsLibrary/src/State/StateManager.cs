/*
 * Keeps one static GameState, which SetState sets and GetState reads; it holds its default until
 * it is first set.
 */
using Microsoft.Xna.Framework;

namespace CarsLibrary.State
{
  public sealed class StateManager
    {
      private static GameState state;

      public StateManager()
      {
      }

      public static void SetState(GameState st)
      {
          state = st;
      }

      public static GameState GetState()
      {
          return state;
      }
    }
}
