/*
 * Continue behaves as Replay and changes only the texture name that the BaseControl constructor
 * loads.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace CarsLibrary.Controls
{
    class Continue : Replay
    {
        public Continue(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
        }

        public override string GetTextureName()
        {
            return "continue";
        }
    }
}
