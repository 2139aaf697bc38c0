/*
 * Builds and runs a level whose ground is a row of texture strips, each turned into a static
 * compound physics body and placed left to right. Init clears the world, has the subclass list the
 * strip textures in InitLand and resets the load state. LoadNextStep then processes one strip per
 * call, reporting to an optional monitor. The call that finishes the last strip creates the cars
 * and loads the sky texture and the XML-described objects. Update does nothing before then. Draw
 * and DrawFront split the objects between them, and Unload disposes everything, including the
 * content manager.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Common.PolygonManipulation;
using FarseerPhysics.Common.Decomposition;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

using CarsLibrary.Levels.Objects;
using CarsLibrary.Cars;
using CarsLibrary.DrawingSystem;

using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CarsLibrary.Levels
{
    public abstract class BaseLevel : FileLevel
    {
        protected float _scale = 1f;
        private List<Checkpoint> checkpoints = new List<Checkpoint>();
        /// <summary>
        /// Sim-unit X where the next strip's left edge goes. It starts at -5 and grows by each
        /// strip's scaled width.
        /// </summary>
        private float startX = -5f;

        protected BaseLevel()
        {
        }

        public void SetLevelLoadMonitor(ILevelLoadMonitor lm)
        {
            monitor = lm;
        }

        /// <summary>
        /// Must run before LoadNextStep, because InitLand fills textureNames and both the monitor
        /// total and the step counter read it.
        /// </summary>
        public void Init(ContentManager content, World w, float scale)
        {
            startX = -5f;
            _scale = scale;
            _content = content;
            _world = w;
            // Removes bodies left over from any previous level before new strips are added.
            _world.Clear();
            InitLand();
            parts = new List<Part>();
            levelObjects.Clear();
            if (monitor != null)
            {
                monitor.SetTotalNumber(textureNames.Count);
            }
            count = 0;
            loaded = false;
            compound = null;
        }

        /// <summary>
        /// With 15 strip textures, calls 1 to 15 each build one strip, and the 15th also runs
        /// InitCars, Load and SetLoaded. With no textures, the first call goes straight to that
        /// finish. It always returns true, so callers learn completion from IsLoaded.
        /// </summary>
        public bool LoadNextStep(World w, float scale)
        {
            if (count < textureNames.Count)
            {
                ProcessTexture(w, scale, textureNames[count]);
                count++;
            }

            if (count >= textureNames.Count)
            {
                InitCars();
                Load();
                SetLoaded();
            }

            return true;
        }

        /// <summary>
        /// The two try blocks absorb any exception, so a failure while disposing level objects
        /// still lets the content manager be unloaded. If Init never ran, parts is null and the
        /// first loop throws, which skips the rest of the first block.
        /// </summary>
        public void Unload()
        {
            try
            {
                foreach (Part p in parts)
                {
                    p.Texture.Dispose();
                    p.Compound.Dispose();
                }

                parts.Clear();

                foreach (LevelObject lo in levelObjects)
                {
                    lo.Unload();
                }

                levelObjects.Clear();

                if (compound != null)
                {
                    compound.Dispose();
                }

                if (_world != null)
                {
                    _world.Clear();
                }

                if (skyTexture != null)
                {
                    skyTexture.Dispose();
                }

                checkpoints.Clear();
            }
            catch
            {
            }

            try
            {
                if (_content != null)
                {
                    // Afterwards _content is null, so Init must receive a content manager again
                    // before the next LoadNextStep.
                    _content.Unload();
                    _content.Dispose();
                    _content = null;
                }
            }
            catch
            {
            }
        }

        private void ProcessTexture(World w, float scale, string name)
        {
            if (monitor != null)
            {
                monitor.IncreaseProgress();
            }

            Texture2D t = _content.Load<Texture2D>(name);
            Vector2 origin = new Vector2(0f, 0f);
            Vector2 drawOrigin = -origin;

            // Vertices come from LoadVertices when available. Otherwise they are traced from the
            // pixels and saved in pixel units before the scaling below, so both paths are scaled
            // the same way.
            List<Vertices> vert = LoadVertices(name);

            if (vert == null)
            {
                uint[] pixels = new uint[t.Width * t.Height];
                t.GetData<uint>(pixels);

                // Traces the texture's opaque outline into one polygon in pixel coordinates, with
                // hole detection off.
                Vertices pd = PolygonTools.CreatePolygon(pixels, t.Width, false);
                pd.Translate(ref origin);

                pd = SimplifyTools.ReduceByDistance(pd, 4f);

                // Splits the simplified outline into convex pieces, as Farseer polygon fixtures
                // need.
                vert = Triangulate.ConvexPartition(pd, TriangulationAlgorithm.Bayazit, true, 0.001f);
                SaveVertices(name, vert);
            }

            // Pixel-to-simulation factor times the level scale, applied in place to every piece.
            Vector2 Ratio = new Vector2(ConvertUnits.ToSimUnits(1)) * _scale;

            foreach (Vertices v in vert)
            {
                v.Scale(ref Ratio);
            }

            compound = BodyFactory.CreateCompoundPolygon(w, vert, 1f, BodyType.Static);
            compound.BodyType = BodyType.Static;
            compound.Friction = 0.9f;
            // Vertices start at the texture's top-left, so this rests the strip's bottom on
            // GetGroundY. For example, if the height converts to 4.8 sim units at scale 1 and the
            // ground is 8, the top sits at Y 3.2.
            compound.Position = new Vector2(startX, GetGroundY() - scale * ConvertUnits.ToSimUnits(t.Height));
            compound.CollisionCategories = Category.Cat1;

            parts.Add(new Part(compound, drawOrigin, t));

            // A strip 10 sim units wide at scale 1, starting at -5, makes the next one start at 5,
            // so strips join edge to edge.
            startX = startX + ConvertUnits.ToSimUnits(t.Width) * _scale;
        }

        /// <summary>
        /// Every Money object adds the same static Money.amount, so this equals the Money count
        /// times that amount, or 0 when there are none.
        /// </summary>
        private int TotalMoney
        {
            get
            {
                int amount = 0;
                foreach (LevelObject lo in levelObjects)
                {
                    if (lo is Money)
                    {
                        amount += Money.amount;
                    }
                }

                return amount;
            }
        }

        public const int BaseGroundY = 14;
        public virtual int GetGroundY()
        {
            return BaseGroundY;
        }

        private void Load()
        {
            checkpoints.Clear();

            if (!string.IsNullOrEmpty(GetSkyTextureName()))
            {
                // Folder and name are joined with a backslash, e.g. "Levels/1\west" for Level.
                skyTexture = _content.Load<Texture2D>(GetSkyTextureFolder() + "\\" + GetSkyTextureName());
            }

            // Reads objects and checkpoints from the XML selected by GetName. compound is the last
            // strip built, since ProcessTexture overwrites it on every step.
            LoadFromXml(levelObjects, checkpoints, _world, _scale, _content, compound, GetName());
        }

        public List<BaseCar> Cars
        {
            get;
            protected set;
        }

        public abstract string GetSkyTextureName();

        private Texture2D skyTexture;
        /// <summary>
        /// Static, so only one current level and one player car exist at a time; Level's static
        /// accessors read and replace them.
        /// </summary>
        protected static Level currentLevel;
        protected Body compound;
        private List<Part> parts;
        protected static BaseCar playerCar;

        private ILevelLoadMonitor monitor;
        int count;

        private bool loaded;
        protected ContentManager _content;
        protected World _world;
        protected List<string> textureNames;

        protected abstract void InitLand();

        protected abstract void InitCars();

        public virtual float GetCarsStartY()
        {
            return 0f;
        }

        public virtual float GetCarsStartX()
        {
            return 0f;
        }

        /// <summary>
        /// Compares X distance only. Returns null when there are no checkpoints, and on a tie keeps
        /// the earlier one because the test is strict.
        /// </summary>
        internal Checkpoint GetClosestCheckpoint(float x)
        {
            Checkpoint closest = null;

            float dist = int.MaxValue;
            foreach (Checkpoint lo in checkpoints)
            {
                if (Math.Abs(x - lo.GetTrackingBody().Position.X) < dist)
                {
                    dist = Math.Abs(x - lo.GetTrackingBody().Position.X);
                    closest = lo;
                }
            }

            return closest;
        }

        /// <summary>
        /// The flag is static on LevelObject and is not cleared anywhere in this class.
        /// </summary>
        public static void SetEditMode()
        {
            LevelObject.IsEditMode = true;
        }

        /// <summary>
        /// Each Add method builds one object at pos with this level's world, scale and content and
        /// appends it to levelObjects, so Init must have run first.
        /// </summary>
        public void AddObject(LevelObject lo)
        {
            levelObjects.Add(lo);
        }

        public void AddBox(Vector2 pos)
        {
            levelObjects.Add(new Box(_world, _scale, _content, pos));
        }

        public void AddDrop(Vector2 pos)
        {
            levelObjects.Add(new Drop(_world, _scale, _content, pos));
        }

        public void AddMoney(Vector2 pos)
        {
            levelObjects.Add(new Money(_world, _scale, _content, pos));
        }

        public void AddTurbo(Vector2 pos)
        {
            levelObjects.Add(new Turbo(_world, _scale, _content, pos));
        }

        public void AddDynamite(Vector2 pos)
        {
            levelObjects.Add(new Dynamite(_world, _scale, _content, pos));
        }

        public void AddWood150(Vector2 pos)
        {
            levelObjects.Add(new Wood150(_world, _scale, _content, pos));
        }

        public void AddWood150_2(Vector2 pos)
        {
            levelObjects.Add(new Wood150_2(_world, _scale, _content, pos));
        }

        public void AddWood400(Vector2 pos)
        {
            levelObjects.Add(new Wood400(_world, _scale, _content, pos));
        }

        public void AddWood400_2(Vector2 pos)
        {
            levelObjects.Add(new Wood400_2(_world, _scale, _content, pos));
        }

        public void AddBridge(Vector2 pos)
        {
            levelObjects.Add(new Bridge(_world, _scale, _content, pos));
        }

        public void AddTeeter(Vector2 pos)
        {
            // Teeter also receives compound, which is null right after Init and otherwise is the
            // last terrain strip built.
            levelObjects.Add(new Teeter(_world, _scale, _content, pos, compound));
        }

        public void AddSign(Vector2 pos)
        {
            levelObjects.Add(new Sign(_world, _scale, _content, pos));
        }

        public void AddCactus(Vector2 pos)
        {
            levelObjects.Add(new Cactus(_world, _scale, _content, pos));
        }

        public void AddPalm(Vector2 pos)
        {
            levelObjects.Add(new Palm(_world, _scale, _content, pos));
        }

        public void AddTractor(Vector2 pos)
        {
            levelObjects.Add(new Tractor(_world, _scale, _content, pos));
        }

        public void AddBoss(Vector2 pos)
        {
            levelObjects.Add(new Boss(_world, _scale, _content, pos));
        }

        public void AddBlock(Vector2 pos)
        {
            levelObjects.Add(new Block(_world, _scale, _content, pos));
        }

        public void AddIce(Vector2 pos)
        {
            levelObjects.Add(new Ice(_world, _scale, _content, pos));
        }

        public void AddRound(Vector2 pos)
        {
            levelObjects.Add(new Round(_world, _scale, _content, pos));
        }
        public void AddBigRound(Vector2 pos)
        {
            levelObjects.Add(new BigRound(_world, _scale, _content, pos));
        }

        public void AddCheckpoint(Vector2 pos)
        {
            // Goes into levelObjects only. GetClosestCheckpoint searches the separate checkpoints
            // list that Load fills.
            levelObjects.Add(new Checkpoint(_world, _scale, _content, pos));
        }

        public void AddFinish(Vector2 pos)
        {
            levelObjects.Add(new Finish(_world, _scale, _content, pos));
        }

        public Texture2D GetSkyTexture()
        {
            return skyTexture;
        }

        /// <summary>
        /// Terrain is skipped once the screen X of its right edge, at the level scale, falls below 0,
        /// which means it is off the left edge. Prizes are left out here and drawn in DrawFront, above cars.
        /// </summary>
        public void Draw(SpriteBatch sb, Camera2D camera)
        {
            foreach (Part p in parts)
            {
                Vector2 trackPosition = camera.ConvertWorldToScreen(p.Compound.Position + new Vector2(ConvertUnits.ToSimUnits(p.Texture.Width) * _scale, 0f));
                if (trackPosition.X >= 0f)
                {
                    Draw(sb, p, camera);
                }
            }

            foreach (LevelObject lo in levelObjects)
            {
                if (lo is Prize)
                {
                    continue;
                }

                lo.Draw(sb, camera);
            }

            // Cars stays null until InitCars runs at the end of loading.
            if (Cars != null)
            {
                foreach (BaseCar c in Cars)
                {
                    c.Draw(sb, camera);
                }
            }
        }

        public void DrawFront(SpriteBatch sb, Camera2D camera)
        {
            foreach (LevelObject lo in levelObjects)
            {
                if (lo is Prize)
                {
                    lo.Draw(sb, camera);
                }
            }
        }

        /// <summary>
        /// Final place is 1 plus the finished cars, other than c, with a smaller FinishedTime. If c
        /// finished at 40 and others finished at 35 and 45, c is 2nd. Ties and unfinished cars
        /// don't push c down.
        /// </summary>
        public int GetCarPosition(BaseCar c)
        {
            int position = 1;
            foreach (BaseCar t in Cars)
            {
                if (t != c && t.IsFinished)
                {
                    if (c.FinishedTime > t.FinishedTime)
                    {
                        position++;
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Live place by X is 1 plus the cars further right than c. With cars at X 10, 20 and 30
        /// and c at 20, the result is 2; cars at equal X share a place.
        /// </summary>
        public int GetCurrentCarPosition(BaseCar c)
        {
            int position = 1;
            foreach (BaseCar t in Cars)
            {
                if (t != c)
                {
                    if (t.GetTrackingBody().Position.X > c.GetTrackingBody().Position.X)
                    {
                        position++;
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Draws at the body's position converted to display units, with its rotation and the level
        /// scale.
        /// </summary>
        private void Draw(SpriteBatch sb, Part p, Camera2D cam)
        {
            Vector2 pos = ConvertUnits.ToDisplayUnits(p.Compound.Position);

            sb.Draw(p.Texture,
                            pos,
                            null,
                            Color.White,
                            p.Compound.Rotation,
                            p.Origin,
                            _scale,
                            SpriteEffects.None,
                            0f);
        }

        public bool IsLoaded
        {
            get
            {
                return loaded;
            }
        }

        private void SetLoaded()
        {
            loaded = true;
        }


        /// <summary>
        /// The playerCar parameter hides the static field of the same name, so the null check uses
        /// the car passed in. Each car accelerates before its update within the same frame.
        /// </summary>
        public void Update(GameTime gameTime, BaseCar playerCar)
        {
            // Skips everything until loading has finished, because Cars and the objects aren't
            // ready before then.
            if (!IsLoaded)
                return;

            foreach (LevelObject lo in levelObjects)
            {
                lo.Update(gameTime);
            }

            if (playerCar != null)
            {
                foreach (BaseCar c in Cars)
                {
                    c.Accelerate(gameTime);
                    c.Update(gameTime, playerCar);
                }
            }
        }
    }
    /// <summary>
    /// Pairs one terrain body with its texture and draw origin. ProcessTexture always passes a zero
    /// origin.
    /// </summary>
    class Part
    {
        public Part(Body b, Vector2 orig, Texture2D t)
        {
            Compound = b;
            Origin = orig;
            Texture = t;
        }

        public Body Compound
        {
            get;
            private set;
        }

        public Vector2 Origin
        {
            get;
            private set;
        }

        public Texture2D Texture
        {
            get;
            private set;
        }
    }
}
