/*
 * Decorative box. Outside edit mode its body is made static and collides with nothing. In every
 * mode it is placed in collision category Cat2.
 */
using FarseerPhysics.Dynamics;
using CarsLibrary.DrawingSystem;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerPhysics;

namespace CarsLibrary.Levels.Objects
{
    class Sign : Box
    {
        public Sign(World w, float scale, ContentManager content, Vector2 position)
            : base(w, scale, content, position)
        {
            // In edit mode the body keeps the type and collision mask the base gave it.
            if (!LevelObject.IsEditMode)
            {
                _body.BodyType = BodyType.Static;
                _body.CollidesWith = Category.None;
            }

            // This is set outside the edit-mode check, so the category also applies while editing.
            _body.CollisionCategories = Category.Cat2;
        }

        public override string GetSpriteName()
        {
            return "Samples/sign";
        }

        public override string TagName()
        {
            return "sign";
        }
    }
}
