/*
 * Models a race car as three Farseer bodies: a polygon chassis and two circular wheels, held by
 * wheel joints that act as sprung suspension, with the back joint's motor as the default drive.
 * Input methods only set the accelerate and brake flags. Once per frame, Update (passed the
 * player's car) runs AI power-up use, turbo timing and speed measurement. It then does one of
 * three things: finishes the car, waits out a recovery, or turns those flags into motor speed and
 * torque. Collision callbacks record ground contact and start the level when the back wheel first
 * touches something, and speed sampling drives stuck detection and teleporting to the nearest
 * checkpoint. A second constructor builds only sprites, for drawing a car without physics, and
 * subclasses change geometry, mass, torque, sprites and horn through the virtual members.
 */
using CarsLibrary.DrawingSystem;

namespace CarsLibrary.Cars
{
    using System;
    using FarseerPhysics;
    using FarseerPhysics.Collision.Shapes;
    using FarseerPhysics.Common;
    using FarseerPhysics.Dynamics;
    using Levels;
    using Levels.Objects;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using ScreenSystem;
    using State;
    using FarseerPhysics.Dynamics.Joints;

    /// <summary>
    /// Serves directly as the Truck type in CreateByType and GetCarType; subclasses adjust
    /// behaviour only by overriding the virtual members below.
    /// </summary>
    public class BaseCar : BaseObject
    {
        /// <summary>
        /// Chassis body; it stays null for cars built with the sprite-only constructor, so only
        /// DrawStatic and the sprite members apply to those.
        /// </summary>
        protected Body _car;

        /// <summary>
        /// The front wheel doubles as the tracking body used for distance sampling, the
        /// out-of-bounds test and AI block placement.
        /// </summary>
        protected Body _wheelBack;
        protected Body _wheelFront;

        /// <summary>
        /// Suspension joints from chassis to each wheel; the back one is the default drive joint
        /// whose motor propels the car.
        /// </summary>
        protected WheelJoint _springBack;
        protected WheelJoint _springFront;

        protected Sprite _carSprite;
        protected Sprite _wheelSprite;
        protected World _world;

        //Car Settings
        private bool accelerating = false;
        /// <summary>
        /// Set by Back and cleared by Accelerate and ReleaseBreak; while set, Update brakes or
        /// reverses instead of driving.
        /// </summary>
        private bool breakPressed = false;
        /// <summary>
        /// Motor speed units per second that SlowNatural removes from each joint while coasting.
        /// </summary>
        private static float slowFactor = 2.0f;

        private const float MaxSpeed = 50;
        /// <summary>
        /// For physics cars, the chassis position at the last frame its X changed; for sprite-only
        /// cars, the screen position DrawStatic draws at.
        /// </summary>
        private Vector2 prevPosition;
        /// <summary>
        /// Horizontal speed in world units per second, measured from chassis movement in
        /// MeasureSpeed and zero on frames where X did not change.
        /// </summary>
        protected float speed;
        /// <summary>
        /// Vertical speed measured the same way, positive when Y grows; it keeps its last value on
        /// frames where X did not change.
        /// </summary>
        private float ySpeed;
        private bool recovering;
        /// <summary>
        /// Moment speed first fell below 0.2; DateTime.MinValue means the car is not currently in a
        /// slow stretch.
        /// </summary>
        private DateTime lowSpeedTime = DateTime.MinValue;
        private DateTime recoverStart;
        private DateTime recoverEnd;
        /// <summary>
        /// Armed when accelerating above speed 0.5 and consumed by PlayTire, so the tire sound
        /// plays once per braking episode.
        /// </summary>
        private bool canPlayTire = true;
        /// <summary>
        /// Becomes true on the first frame with nonzero speed; stuck detection ignores cars that
        /// have not moved yet.
        /// </summary>
        private bool moved = false;
        protected TimeSpan timeUp = TimeSpan.Zero;
        private bool wheelBackOffGround = true;

        /// <summary>
        /// Stays DateTime.MinValue until ProcessFinish freezes the car past the finish line.
        /// </summary>
        private DateTime finishedTime = DateTime.MinValue;
        private int finishedPosition = 0;
        /// <summary>
        /// Milliseconds of active turbo; 0 means off, StartTurbo sets 1 so IsTurbo turns true, and
        /// IsTurbo clears it after 4000.
        /// </summary>
        private int turboTime;
        /// <summary>
        /// Power-ups held but not yet used; turbo, dynamite and block are tracked independently.
        /// </summary>
        private bool turbo;
        private bool dynamite;
        private bool block;

        private ContentManager content;

        /// <summary>
        /// For AI cars, the moment each held power-up may be used, chosen 0 to 99 seconds after
        /// pickup.
        /// </summary>
        private DateTime turboUseTime;
        private DateTime blockUseTime;
        private DateTime dynamiteUseTime;
        private Random random = new Random();

        /// <summary>
        /// Set on the first accepted back-wheel contact and cleared in ProcessFinish; it gates
        /// Accelerate, low-speed timing and IsStuck.
        /// </summary>
        private bool levelStarted;
        /// <summary>
        /// Three-second sampling window for movingSlow: when the window opened and where the
        /// tracking body was then.
        /// </summary>
        private DateTime distanceTime;
        private Vector2 distancePosition;

        /// <summary>
        /// IsStuck reports false for the first 10 seconds after this moment.
        /// </summary>
        private DateTime levelStartTime;

        /// <summary>
        /// Read once from PlatformSettings; SpeedFactor multiplies both motor speed and torque by
        /// it.
        /// </summary>
        protected float platformSpeedFactor;

        private int _money;
        private int _time;
        /// <summary>
        /// For 3 seconds after this moment CompensateRotation withholds its righting impulse.
        /// </summary>
        private DateTime hitDynamiteTime;
        /// <summary>
        /// True when the tracking body advanced 0.2 units or less over the last sampling window;
        /// one input to IsStuck.
        /// </summary>
        private bool movingSlow;

        private DateTime lastTimeWheelFrontTouchGround;
        private DateTime lastTimeWheelBackTouchGround;

        /// <summary>
        /// Physics constructor; the order matters because sprites take their origin from the
        /// chassis body and UserData needs the bodies to exist.
        /// </summary>
        public BaseCar(World w, float scale, ContentManager content, Vector2 position)
        {
            this.platformSpeedFactor = PlatformSettings.GetSpeedFactor();

            _world = w;
            this.content = content;
            this.prevPosition = position;
            this._scale = scale;

            // Creates the chassis, both wheels and both joints, in that order.
            SetupBodies(this._world, position);

            InitSprites(scale, content);

            // Tags all three bodies with this car, so a fixture of any of them leads back to this
            // object.
            this._car.UserData = this;
            this._wheelBack.UserData = this;
            this._wheelFront.UserData = this;

            // Starts the first slow-movement window from the spawn position of the front wheel.
            distancePosition = GetTrackingBody().Position;
            this.finishedTime = DateTime.MinValue;

            // Holds both wheels at zero motor speed so the car stays put until Update drives it.
            BlockWheels();
     }

        /// <summary>
        /// Sprite-only constructor with no world and no bodies; BlockWheels does nothing here
        /// because both joints are null.
        /// </summary>
        public BaseCar(float scale, ContentManager content, Vector2 position)
        {

            this.content = content;
            this.prevPosition = position;
            this._scale = scale;

            // Uses the sprites' default origin, since there is no body to derive one from.
            InitSpritesStatic(scale, content);
            this.finishedTime = DateTime.MinValue;

            BlockWheels();
        }

        /// <summary>
        /// Scales ApplyTorque's output; for example a platform factor of 1.5 turns a motor speed of
        /// 16 into 24 and a torque of 180 into 270.
        /// </summary>
        protected virtual float SpeedFactor()
        {
            return 1 * platformSpeedFactor;
        }

        /// <summary>
        /// True only when no power-up of any kind is held, letting callers keep a car to one
        /// power-up at a time.
        /// </summary>
        public bool CanAddPowerUp
        {
            get
            {
                return !HasTurbo && !HasDynamite && !HasBlock;
            }
        }

        /// <summary>
        /// Ignored while a turbo is already held; AI cars schedule its use at a random moment
        /// within 99 seconds.
        /// </summary>
        public void AddTurbo()
        {
            if (!HasTurbo)
            {
                this.turbo = true;
                if (!IsPlayer)
                {
                    turboUseTime = DateTime.Now.AddSeconds(random.Next(100));
                }
            }
        }

        public bool HasTurbo
        {
            get { return turbo; }
        }

        /// <summary>
        /// Unlike AddTurbo it does not check for an existing dynamite, so a repeat pickup only
        /// reschedules the AI use time.
        /// </summary>
        public void AddDynamite()
        {
            dynamite = true;
            if (!IsPlayer)
            {
                dynamiteUseTime = DateTime.Now.AddSeconds(random.Next(100));
            }
        }

        public bool HasDynamite
        {
            get { return dynamite; }
        }

        /// <summary>
        /// Drops held dynamite 5 units ahead of and 5 units below the chassis in Y, spins it and
        /// throws it forward; at speed 10 the impulse is (65, -30).
        /// </summary>
        public void SetDynamite()
        {
            if (HasDynamite)
            {
                dynamite = false;

                if (visible)
                {
                    Sound.PlayDrop();
                }

                DynamiteObject dyn =
                    new DynamiteObject(_world, _scale,
                                       content, this._car.Position + new Vector2(5, -5));
                Level.GetCurrentLevel().AddObject(dyn);
                dyn.GetTrackingBody().ApplyAngularImpulse(1.5f);
                dyn.GetTrackingBody().ApplyLinearImpulse(new Vector2(40 + Speed*2.5f, -30));
            }
        }

        /// <summary>
        /// Places held block at 5 units less than the chassis in both X and Y; it gets no impulse
        /// and sound plays only for visible cars.
        /// </summary>
        public void SetBlock()
        {
            if (HasBlock)
            {
                block = false;

                if (visible)
                {
                    Sound.PlayDrop();
                }

                BlockObject blockObject =
                    new BlockObject(_world, _scale,
                                    content, this._car.Position - new Vector2(5, 5));
                Level.GetCurrentLevel().AddObject(blockObject);
            }
        }

        /// <summary>
        /// Like AddDynamite, it does not check for an existing block and for AI cars only
        /// reschedules the use time.
        /// </summary>
        public void AddBlock()
        {
            block = true;
            if (!IsPlayer)
            {
                blockUseTime = DateTime.Now.AddSeconds(random.Next(100));
            }
        }

        public bool HasBlock
        {
            get { return block; }
        }

        /// <summary>
        /// Refused while recovering; consumes the turbo, starts the 4 second timer and sets the
        /// accelerate flag, passing null for the GameTime that the base Accelerate does not read.
        /// </summary>
        public void StartTurbo()
        {
            if (turbo && !recovering)
            {
                Sound.PlayTurbo();

                this.turbo = false;
                turboTime = 1;

                this.Accelerate(null);
            }
        }

        /// <summary>
        /// Must agree with the type CreateByType maps to this class; the base reports Truck.
        /// </summary>
        public virtual CarType GetCarType()
        {
            return CarType.Truck;
        }

        /// <summary>
        /// Roadster, Monster and any unlisted type fall through to the default price of 5000.
        /// </summary>
        public static int GetPrice(CarType carType)
        {
            switch (carType)
            {
                case CarType.Truck:
                    return 0;
                case CarType.Bus:
                    return 1000;
                case CarType.Jeep:
                    return 2500;
                case CarType.Beetle:
                    return 2000;
                case CarType.Coupe:
                    return 4000;
                case CarType.Sport:
                    return 6000;
                default:
                    return 5000;
            }
        }

        /// <summary>
        /// Player cars skip AI power-ups and horn, recover only when out of bounds, and save money
        /// and time at the finish.
        /// </summary>
        public void SetPlayerCar()
        {
            IsPlayer = true;
        }

        public bool IsPlayer { get; private set; }

        /// <summary>
        /// Money collected this level; ProcessFinish stores it in PlayerState for the player car.
        /// </summary>
        public void AddLevelMoney(int m)
        {
            this._money += m;
        }

        public int GetLevelMoney()
        {
            return this._money;
        }

        /// <summary>
        /// Restarts the level time counter at 1; AddTime adds to it and ProcessFinish saves it as
        /// the player's level time.
        /// </summary>
        public void StartTime()
        {
            this._time = 1;
        }

        public int GetLevelTime()
        {
            return this._time;
        }

        public void AddTime(int t)
        {
            this._time += t;
        }

        /// <summary>
        /// Builds only once; the chassis comes first because wheel positions are offsets from it,
        /// and the wheels come before the joints, which anchor at the wheel centres.
        /// </summary>
        private void SetupBodies(World w, Vector2 pos)
        {
            if (this._car == null)
            {
                SetupCar(w, pos);

                prevPosition = _car.Position;
                SetupWheels(w, GetWheelShape());

                SetupSprings();
            }
        }

        /// <summary>
        /// Radius 0.7 and density 0.8; SetupMass later sets the wheel masses explicitly.
        /// </summary>
        protected virtual CircleShape GetWheelShape()
        {
            return new CircleShape(0.7f, 0.8f);
        }

        /// <summary>
        /// Eight-vertex chassis outline in body-local units spanning x from -2.5 to 2.5, with
        /// density 2 before SetupMass overrides the mass.
        /// </summary>
        private void SetupCar(World w, Vector2 pos)
        {

            Vertices carBody = new Vertices(8);

            carBody.Add(new Vector2(-2.5f, .08f));
            carBody.Add(new Vector2(-2.375f, -.46f));
            carBody.Add(new Vector2(-.58f, -.92f));
            carBody.Add(new Vector2(.46f, -.92f));
            carBody.Add(new Vector2(2.5f, -.17f));
            carBody.Add(new Vector2(2.5f, .205f));
            carBody.Add(new Vector2(2.3f, .33f));
            carBody.Add(new Vector2(-2.25f, .35f));

            PolygonShape shape = new PolygonShape(carBody, 2f);

            this._car = new Body(w);
            this._car.BodyType = BodyType.Dynamic;
            this._car.Friction = 0.5f;
            this._car.Position = pos;
            this._car.CreateFixture(shape);
            // Cat2 is shared by chassis and wheels; the collision handlers decide which Cat2
            // contacts to cancel.
            this._car.CollisionCategories = Category.Cat2;

            this._car.OnCollision += new OnCollisionEventHandler(_car_OnCollision);
        }

        /// <summary>
        /// Texture width in pixels scaled by _scale, for example 200 pixels at scale 0.5 gives 100;
        /// 0 when no texture is loaded.
        /// </summary>
        public override int Width
        {
            get
            {
                if (this._carSprite.Texture != null)
                {
                    return ((int)(this._carSprite.Texture.Width*_scale));
                }
                else
                {
                    return 0;
                }
            }
        }

        public override int Height
        {
            get
            {
                if (this._carSprite.Texture != null)
                {
                    return ((int)(this._carSprite.Texture.Height*_scale));
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Positions come from the virtual offset methods, so _car must already exist; SetupMass
        /// runs last because it sets properties on both wheels.
        /// </summary>
        private void SetupWheels(World w, CircleShape wheelShape)
        {
            //Create Back Wheel

            this._wheelBack = new Body(w);
            this._wheelBack.BodyType = BodyType.Dynamic;
            this._wheelBack.Position = GetBackWheelPosition();

            this._wheelBack.CreateFixture(wheelShape);
            this._wheelBack.CollisionCategories = Category.Cat2; //Don't colide with car

            this._wheelBack.OnCollision += new OnCollisionEventHandler(_wheelBack_OnCollision);
            this._wheelBack.OnSeparation += new OnSeparationEventHandler(_wheelBack_OnSeparation);
            // Wheel masses set in SetupMass overwrite whatever the shape's density would give.
            wheelShape.Density = 1.0f;

            //Create Front Wheel

            this._wheelFront = new Body(w);
            this._wheelFront.BodyType = BodyType.Dynamic;
            this._wheelFront.Position = GetFrontWheelPosition();

            this._wheelFront.CreateFixture(wheelShape);
            this._wheelFront.CollisionCategories = Category.Cat2; //Don't colide with car

            this._wheelFront.OnCollision += new OnCollisionEventHandler(_wheelFront_OnCollision);
            this._wheelFront.OnSeparation += new OnSeparationEventHandler(_wheelFront_OnSeparation);

            SetupMass();
        }

        /// <summary>
        /// Also called by CompleteRecover when the bodies turn dynamic again, so a recovered car
        /// ends with the same masses and frictions it was built with.
        /// </summary>
        protected virtual void SetupMass()
        {
            // Moves the chassis centre of mass 0.05 units forward of the body origin.
            this._car.LocalCenter = new Vector2(0.05f, 0.0f);
            this._car.Mass = 26.0f;

            this._wheelFront.Mass = 4.0f;
            // The front wheel grips with friction 1.0 and the back wheel with 0.5.
            this._wheelFront.Friction = 1.0f;

            this._wheelBack.Friction = 0.5f;
            this._wheelBack.Mass = 4.0f;
        }

        /// <summary>
        /// Back wheel sits 1.2 units behind and 1.7 below the chassis origin; MoveToCheckpoint
        /// reuses this to reseat the wheel.
        /// </summary>
        protected virtual Vector2 GetBackWheelPosition()
        {
            return new Vector2(this._car.Position.X - 1.2f, this._car.Position.Y + 1.7f);
        }

        /// <summary>
        /// Front wheel sits 2.8 units ahead and 1.6 below the chassis origin; also reused by
        /// MoveToCheckpoint.
        /// </summary>
        protected virtual Vector2 GetFrontWheelPosition()
        {
            return new Vector2(this._car.Position.X + 2.8f, this._car.Position.Y + 1.6f);
        }

        /// <summary>
        /// Both joints get the same spring, 4 Hz with damping 0.9, and start with motors off at
        /// zero speed with a 500 torque limit.
        /// </summary>
        protected virtual void SetupSprings()
        {
            // Vertical axis, so each wheel travels up and down relative to the chassis along its
            // suspension.
            Vector2 axis = new Vector2(0, -1.2f);

            this._springBack = new WheelJoint(this._car, this._wheelBack, this._wheelBack.Position, axis, true);
            this._springBack.MotorSpeed = 0.0f;
            this._springBack.MaxMotorTorque = 500.0f;
            this._springBack.MotorEnabled = false;
            this._springBack.Frequency = 4.0f;
            this._springBack.DampingRatio = 0.9f;
            this._world.AddJoint(this._springBack);

            this._springFront = new WheelJoint(this._car, this._wheelFront, this._wheelFront.Position, axis, true);
            this._springFront.MotorSpeed = 0.0f;
            this._springFront.MaxMotorTorque = 500.0f;
            this._springFront.MotorEnabled = false;
            this._springFront.Frequency = 4.0f;
            this._springFront.DampingRatio = 0.9f;
            this._world.AddJoint(this._springFront);
        }

        /// <summary>
        /// The body-derived origin is divided by scale because SpriteBatch.Draw reads the origin in
        /// unscaled texture pixels while scaling the drawn texture.
        /// </summary>
        private void InitSprites(float scale, ContentManager content)
        {
            this._carSprite = new Sprite(content.Load<Texture2D>(GetCarSpriteName()),
                                       AssetCreator.CalculateOrigin(this._car)/scale);
            this._wheelSprite = new Sprite(content.Load<Texture2D>(GetWheelSpriteName()));
        }

        private void InitSpritesStatic(float scale, ContentManager content)
        {
            this._carSprite = new Sprite(content.Load<Texture2D>(GetCarSpriteName()));
            this._wheelSprite = new Sprite(content.Load<Texture2D>(GetWheelSpriteName()));
        }

        /// <summary>
        /// Rear-wheel drive by default; EnableMotor, ApplyTorque, EngineOff and ProcessFinish all
        /// act through this joint.
        /// </summary>
        protected virtual WheelJoint GetDriveJoint()
        {
            return this._springBack;
        }

        /// <summary>
        /// Acceleration and GetTorque read this wheel's angular velocity to pick their steps.
        /// </summary>
        protected virtual Body GetDriveWheel()
        {
            return this._wheelBack;
        }

        /// <summary>
        /// Steps on drive-wheel angular velocity: below 2 gives 7, below 10 gives 15, below 15
        /// gives 25, below 20 gives 30, otherwise 5. Update uses only its sign, which is positive
        /// for every step here.
        /// </summary>
        protected virtual float Acceleration
        {
            get
            {
                float acceleration = 5;
                if (GetDriveWheel().AngularVelocity < 2)
                {
                    acceleration = 7;
                }
                else if (GetDriveWheel().AngularVelocity < 10)
                {
                    acceleration = 15;
                }
                else if (GetDriveWheel().AngularVelocity < 15)
                {
                    acceleration = 25;
                }
                else if (GetDriveWheel().AngularVelocity < 20)
                {
                    acceleration = 30;
                }
                return acceleration;
            }
        }

        private float Deceleration
        {
            get { return 3; }
            set { }
        }

        /// <summary>
        /// Steps on absolute drive-wheel angular velocity: below 1 gives 190, below 5 gives 180,
        /// below 10 gives 170, below 25 gives 160, otherwise 150. ApplyTorque then multiplies this
        /// for turbo and platform.
        /// </summary>
        protected virtual float GetTorque()
        {
            int torque = 150;

            if (Math.Abs(speed) >= 0.0)
            {
                if (Math.Abs(GetDriveWheel().AngularVelocity) < 1)
                {
                    torque = 190;
                }
                else
                    if (Math.Abs(GetDriveWheel().AngularVelocity) < 5)
                    {
                        torque = 180;
                    }
                    else if (Math.Abs(GetDriveWheel().AngularVelocity) < 10)
                    {
                        torque = 170;
                    }
                    else if (Math.Abs(GetDriveWheel().AngularVelocity) < 25)
                    {
                        torque = 160;
                    }
            }
            return torque;
        }

        /// <summary>
        /// Converts each body's world position to display units and rotates by the body's angle;
        /// the chassis is drawn last so it covers the wheels.
        /// </summary>
        public override void Draw(SpriteBatch sb)
        {
            sb.Draw(this._wheelSprite.Texture, ConvertUnits.ToDisplayUnits(this._wheelBack.Position), null, Color.White,
                    this._wheelBack.Rotation, this._wheelSprite.Origin, this._scale, SpriteEffects.None, 0f);
            sb.Draw(this._wheelSprite.Texture, ConvertUnits.ToDisplayUnits(this._wheelFront.Position), null, Color.White,
                    this._wheelFront.Rotation, this._wheelSprite.Origin, this._scale, SpriteEffects.None, 0f);

            sb.Draw(_carSprite.Texture, ConvertUnits.ToDisplayUnits(_car.Position), null, Color.White,
                    _car.Rotation, this._carSprite.Origin, this._scale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws in screen space at prevPosition with fixed pixel offsets for the wheels and no
        /// rotation or scale.
        /// </summary>
        public virtual void DrawStatic(SpriteBatch sb)
        {
            sb.Draw(this._wheelSprite.Texture, prevPosition + GetFrontWheelStaticPos(), Color.White);

            sb.Draw(this._wheelSprite.Texture, prevPosition + GetBackWheelStaticPos(), Color.White);

            sb.Draw(_carSprite.Texture, prevPosition, Color.White);
        }

        /// <summary>
        /// Pixel offset from the car sprite's top-left corner; subclasses move it to match their
        /// artwork.
        /// </summary>
        protected virtual Vector2 GetFrontWheelStaticPos()
        {
            return new Vector2(110, 40);
        }

        protected virtual Vector2 GetBackWheelStaticPos()
        {
            return new Vector2(15, 40);
        }

        /// <summary>
        /// Content asset names loaded by both sprite initialisers; subclasses override them for
        /// their own art.
        /// </summary>
        public virtual String GetCarSpriteName()
        {
            return "Samples/car";
        }

        public virtual String GetWheelSpriteName()
        {
            return "Samples/wheel";
        }

        /// <summary>
        /// Turns off the drive motor so the drive wheel spins freely.
        /// </summary>
        public void EngineOff()
        {
            this.GetDriveJoint().MotorEnabled = false;
        }

        /// <summary>
        /// Sets flags only, and the next Update acts on them; before the level starts or after the
        /// finish it clears the accelerate flag instead.
        /// </summary>
        public virtual void Accelerate(GameTime gameTime)
        {
            if (!IsFinished && levelStarted)
            {
                accelerating = true;
                breakPressed = false;
            }
            else
            {
                accelerating = false;
            }
        }

        public virtual void ReleaseAccelerate()
        {
            this.accelerating = false;
        }

        public void ReleaseBreak()
        {
            breakPressed = false;
        }

        /// <summary>
        /// Its effect is chosen in Update: wheels lock above speed 0.5, and at or below that the
        /// motor reverses.
        /// </summary>
        public void Back(GameTime gameTime)
        {
            breakPressed = true;
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Adds the frame's milliseconds while turbo is active; at about 16 ms per frame the 4000
        /// ms limit is passed after roughly 250 frames.
        /// </summary>
        private void UpdateTurbo(GameTime gt)
        {
            if (IsTurbo)
            {
                turboTime += (int) gt.ElapsedGameTime.TotalMilliseconds;
            }
        }

        /// <summary>
        /// The getter resets an expired turbo as a side effect, so each read past 4000 ms ends it.
        /// </summary>
        private bool IsTurbo
        {
            get
            {
                if (turboTime > 4000)
                {
                    turboTime = 0;
                }
                return turboTime > 0;
            }
        }

        /// <summary>
        /// AI only, and only while moving at speed 1 or more and neither stuck nor recovering. A
        /// scheduled block is dropped only when another car is more than 5 and less than 10 units
        /// behind. For example, at X 100 a car at 93 qualifies; otherwise the block is kept and
        /// checked again next frame.
        /// </summary>
        private void UsePowerUps()
        {
            if (!IsPlayer && !IsStuck && !recovering && Speed >= 1)
            {
                if (HasTurbo && DateTime.Now >= turboUseTime)
                {
                    StartTurbo();
                }

                if (HasDynamite && DateTime.Now >= dynamiteUseTime)
                {
                    SetDynamite();
                }

                if (HasBlock && DateTime.Now >= blockUseTime)
                {
                    foreach (var car in Level.GetCurrentLevel().Cars)
                    {
                        if (car == this)
                        {
                            continue;
                        }
                        float distanceAhead = GetTrackingBody().Position.X - car.GetTrackingBody().Position.X;
                        if (distanceAhead < 10)
                        {
                            if (GetTrackingBody().Position.X - car.GetTrackingBody().Position.X > 5)
                            {
                                SetBlock();
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Power-ups, turbo timing and speed measurement run every frame before the state branches;
        /// the finish and recovery branches return early, so driving logic runs only for a car in
        /// neither state.
        /// </summary>
        public virtual void Update(GameTime gt, BaseCar playerCar)
        {
            UsePowerUps();

            UpdateTurbo(gt);

            MeasureSpeed(gt);
            
            if (playerCar != null)
            {
                UseHorn(playerCar);
            }

            // ProcessFinish freezes the car when it stops; the next frame this makes the bodies
            // dynamic again with wheels braked, and finishedTime is then set so the car is not
            // frozen a second time.
            if (IsFinished)
            {
                if (this._car.BodyType == BodyType.Static)
                {
                    this._car.BodyType = BodyType.Dynamic;
                    this._wheelFront.BodyType = BodyType.Dynamic;
                    this._wheelBack.BodyType = BodyType.Dynamic;

                    this._car.AngularVelocity = 0;

                    BlockWheels();
                }
                ProcessFinish();
                return;
            }

            // Bodies stay static at the checkpoint for 3 seconds; keeping prevPosition on the
            // chassis stops the teleport jump from showing up as speed.
            if (recovering)
            {
                TimeSpan timeRecovering = DateTime.Now.Subtract(recoverStart);

                if (timeRecovering.TotalSeconds > 3)
                {
                    CompleteRecover();
                }
                else
                {
                    prevPosition = this._car.Position;
                }
                return;
            }

            // Releases the front brake motor that BlockWheels or BlockWheelsBack engaged, leaving
            // the drive joint in control.
            UnblockWheels();

            if (!breakPressed)
            {
                if (accelerating)
                {
                    if (Speed > 0.5)
                        canPlayTire = true;

                    // While the drive wheel still spins backwards, accelerating brakes it first
                    // rather than reversing the motor at once.
                    if (this.GetDriveWheel().AngularVelocity < 0)
                    {
                        this.BlockWheelsBack();
                    }
                    else
                    {
                        this.EnableMotor();
                        // Sign of Acceleration times frame seconds times 1000, i.e. the frame's
                        // milliseconds; a 16.7 ms frame yields a motor speed of about 16.7 before
                        // ApplyTorque's multipliers.
                        float motorSpeed = Math.Sign(Acceleration)*(float) gt.ElapsedGameTime.TotalSeconds*1000;
                        this.ApplyTorque(motorSpeed, IsTurbo);
                    }
                }
                else
                {
                    // Coasting lets both motor speeds decay toward zero.
                    SlowNatural(gt, _springBack);
                    SlowNatural(gt, _springFront);
                }
            }
            else
            {
                // Braking locks the wheels while faster than 0.5; at or below that it drives
                // backwards without turbo.
                if (Speed > 0.5f)
                {
                    this.BlockWheels();
                }
                else
                {
                    this.EnableMotor();
                    float motorSpeed = Math.Sign(Acceleration)*(float) gt.ElapsedGameTime.TotalSeconds*1000;
                    this.ApplyTorque(-1*motorSpeed, false);
                }
            }

            if (Speed != 0.0f)
            {
                this.moved = true;
            }

            CalculateLowSpeedTime();

            // Non-player cars are checked for recovery every frame, while the player car is
            // considered only once out of bounds.
            if (Level.GetPlayerCar() != this || IsOut)
            {
                Recover();
            }

            CompensateRotation(gt);
        }

        /// <summary>
        /// Wraps the chassis angle into [-pi, pi). It acts when the angle is between -1.7 and -0.5,
        /// the chassis is still turning more negative and the back wheel is not spinning backwards.
        /// It then applies an angular impulse of angle squared times (3 times back-wheel angular
        /// velocity plus 1). For example, angle -1 with wheel speed 2 gives 7.
        /// </summary>
        protected virtual void CompensateRotation(GameTime gt)
        {
            float rotation = Wrap(this._car.Rotation, (float) (Math.PI), (float) (-Math.PI));

            if (!IsFinished && !IsRecovering && rotation < -0.5 && rotation > -1.7 && this._car.AngularVelocity < 0 &&
                this._wheelBack.AngularVelocity >= 0)
            {
                // Dynamite hits are left to tip the car for 3 seconds before righting resumes.
                if (DateTime.Now.Subtract(hitDynamiteTime).TotalSeconds > 3)
                {
                    float u = 3*this._wheelBack.AngularVelocity + 1;

                    this._car.ApplyAngularImpulse(Math.Abs(rotation) * u * Math.Abs(rotation));
                    
                }
                else
                {
                    timeUp = TimeSpan.Zero;
                }
            }
            else
            {
                timeUp = TimeSpan.Zero;
            }
        }

        public void HitByDynamite()
        {
            hitDynamiteTime = DateTime.Now;
        }

        /// <summary>
        /// Maps value into [min, max) with period max minus min. For example, Wrap(4, pi, -pi)
        /// gives 4 minus 2 pi, about -2.28; when max equals min it returns min.
        /// </summary>
        public static float Wrap(float value, float max, float min)
        {
            value -= min;
            max -= min;

            if (max == 0)
                return min;

            value %= max;
            value += min;

            // C# remainder keeps the sign of the dividend, so a negative remainder is lifted back
            // into range here.
            while (value < min)
                value += max;

            return value;
        }

        protected virtual void EnableMotor()
        {
            this.GetDriveJoint().MotorEnabled = true;
        }

        /// <summary>
        /// Moves the joint's motor speed toward zero by slowFactor per second without crossing it;
        /// for example 0.02 with a 0.016 s frame would reach -0.012 and is clamped to 0.
        /// </summary>
        private static void SlowNatural(GameTime gt, WheelJoint spring)
        {
            if (spring.MotorSpeed == 0.0f)
                return; //nothing to do

            bool isForward = spring.MotorSpeed >= 0.0f;

            if (isForward)
            {
                float newMotorSpeed = spring.MotorSpeed -
                                      slowFactor*(float) gt.ElapsedGameTime.TotalSeconds;

                if (newMotorSpeed < 0) newMotorSpeed = 0;
                spring.MotorSpeed = newMotorSpeed;
            }
            else
            {
                float newMotorSpeed = spring.MotorSpeed +
                                      slowFactor*(float) gt.ElapsedGameTime.TotalSeconds;

                if (newMotorSpeed > 0) newMotorSpeed = 0;
                spring.MotorSpeed = newMotorSpeed;
            }
        }

        /// <summary>
        /// Does nothing for sprite-only cars, whose joints are null. Holds both wheels at zero
        /// motor speed, the back with torque limit 500 and the front with 200. The back motor's
        /// enabled flag is left as it is.
        /// </summary>
        protected virtual void BlockWheels()
        {
            if (this._springBack != null && this._springFront != null)
            {
                this._springBack.Enabled = true;
                this._springBack.MotorSpeed = 0.0f;
                this._springBack.MaxMotorTorque = 500.0f;

                this._springFront.MotorEnabled = true;
                this._springFront.Enabled = true;
                this._springFront.MotorSpeed = 0.0f;
                this._springFront.MaxMotorTorque = 200.0f;

                PlayTire();

            }
        }

        /// <summary>
        /// Same hold with the torque limits swapped, back 200 and front 500; used while the drive
        /// wheel spins backwards under acceleration.
        /// </summary>
        protected virtual void BlockWheelsBack()
        {
            this._springBack.Enabled = true;
            this._springBack.MotorSpeed = 0.0f;
            this._springBack.MaxMotorTorque = 200.0f;

            this._springFront.MotorEnabled = true;
            this._springFront.Enabled = true;
            this._springFront.MotorSpeed = 0.0f;
            this._springFront.MaxMotorTorque = 500.0f;


        }

        /// <summary>
        /// Plays the tire sound at most once per arming, and only for a visible car faster than
        /// 0.7.
        /// </summary>
        protected void PlayTire()
        {
            if (canPlayTire)
            {
                if (Speed > 0.7f && visible)
                {
                    canPlayTire = false;
                    Sound.PlayTire();
                }
            }
        }

        /// <summary>
        /// Turns off only the front motor; the drive joint's motor state is left to EnableMotor and
        /// EngineOff.
        /// </summary>
        protected virtual void UnblockWheels()
        {
            this._springFront.MotorEnabled = false;
        }

        /// <summary>
        /// Turbo doubles both motor speed and torque limit; for example motor speed 16 with turbo
        /// and factor 1 gives 32, and torque 180 at wheel speed 3 becomes 360.
        /// </summary>
        protected virtual void ApplyTorque(float motorSpeed, Boolean turbo)
        {
            int multiplier = 1;

            if (turbo)
            {
                multiplier = 2;
            }

            GetDriveJoint().MotorSpeed = motorSpeed*multiplier* SpeedFactor();
            GetDriveJoint().MaxMotorTorque = GetTorque()*multiplier*SpeedFactor();
        }

        /// <summary>
        /// Records the start of a slow stretch only once, keeping the first timestamp until speed
        /// returns to 0.2 or above.
        /// </summary>
        private void CalculateLowSpeedTime()
        {
            if (!recovering && levelStarted)
            {
                if (Math.Abs(Speed) < 0.2 && lowSpeedTime == DateTime.MinValue)
                {
                    this.lowSpeedTime = DateTime.Now;
                }
                else if (Math.Abs(Speed) >= 0.2)
                {
                    this.lowSpeedTime = DateTime.MinValue;
                }
            }
        }

        public bool IsRecovering
        {
            get { return recovering; }
        }

        /// <summary>
        /// Out of bounds once the front wheel passes Y 500; a finished car is never out.
        /// </summary>
        public bool IsOut
        {
            get
            {
                if (IsFinished)
                {
                    return false;
                }
                return GetTrackingBody().Position.Y > 500;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this runs when the car is stuck and not
        /// recovering, or whenever it is out. An out-of-bounds car therefore restarts the recovery
        /// timer even mid-recovery. A null checkpoint leaves the car in place while recovering
        /// still counts down.
        /// </summary>
        public void Recover()
        {
            if (!recovering && IsStuck || IsOut)
            {
                this.lowSpeedTime = DateTime.MinValue;
                this.recovering = true;

                if (IsPlayer)
                {
                    Sound.PlayEvac();
                }

                this.recoverStart = DateTime.Now;

                this.MoveToCheckpoint(Level.GetCurrentLevel().GetClosestCheckpoint(this._car.Position.X));
            }
        }

        /// <summary>
        /// Runs every frame after the finish line. It clears levelStarted and holds the drive wheel
        /// still with torque 1000. The car rolls braked until 5 units past the line, where it is
        /// frozen and its result recorded once.
        /// </summary>
        private void ProcessFinish()
        {
            levelStarted = false;
            GetDriveJoint().MotorSpeed = 0;
            GetDriveJoint().MaxMotorTorque = 1000;
            GetDriveWheel().AngularVelocity = 0;

            if (finishedTime == DateTime.MinValue)
            {
                if (this._car.Position.X > Level.GetCurrentLevel().GetFinish() + 5)
                {
                    MakeStatic();
                    Sound.PlayTire();
                    speed = 0;
                    ySpeed = 0;
                    this.finishedTime = DateTime.Now;
                    if (IsPlayer)
                    {
                        PlayerState.GetInstance().SetLevelMoney(Level.GetCurrentLevel().GetNumber(), _money);
                        // IsNewRecord takes whatever SetLevelTime reports; money and time are
                        // stored before the single Save.
                        IsNewRecord = PlayerState.GetInstance().SetLevelTime(Level.GetCurrentLevel().GetNumber(), _time);
                        PlayerState.GetInstance().Save();
                    }
                    if (IsPlayer)
                    {
                        // Winner status is computed for the player car only, from its race
                        // position at the moment it stops.
                        IsWinner = Level.GetCurrentLevel().GetCarPosition(this) == 1;
                    }
                }
            }
        }

        public bool IsNewRecord { get; private set; }

        public bool IsWinner { get; private set; }

        public DateTime FinishedTime
        {
            get { return finishedTime; }
        }

        /// <summary>
        /// 0 before the car has finished, otherwise seconds elapsed since it stopped.
        /// </summary>
        public double SecondsSinceFinish
        {
            get
            {
                if (finishedTime == DateTime.MinValue)
                {
                    return 0;
                }
                else
                {
                    return DateTime.Now.Subtract(finishedTime).TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Speed is 1000 times the X change divided by the frame's millisecond component; moving
        /// 0.5 units in a 16 ms frame gives 31.25 units per second.
        /// </summary>
        private void MeasureSpeed(GameTime gt)
        {
            if (this.prevPosition.X != this._car.Position.X)
            {
                this.speed =
                    1000.0f * (this._car.Position.X - this.prevPosition.X) / gt.ElapsedGameTime.Milliseconds;

                this.ySpeed =
                    1000.0f * (this._car.Position.Y - this.prevPosition.Y) / gt.ElapsedGameTime.Milliseconds;
                this.prevPosition = this._car.Position;
            }
            else
            {
                this.speed = 0;
            }

            // Samples movingSlow every 3 seconds from the tracking body. The window is slow if it
            // gained 0.2 units or less. Gaining more than 1 unit inside a window clears the flag
            // at once. distanceTime starts at its default, so the first eligible frame samples
            // immediately.
            if (!IsFinished && !IsRecovering && moved)
            {
                if (DateTime.Now.Subtract(distanceTime).TotalMilliseconds > 3000)
                {
                    movingSlow = GetTrackingBody().Position.X <= distancePosition.X ||
                                 (GetTrackingBody().Position.X - distancePosition.X <= 0.2f);
                    distancePosition = GetTrackingBody().Position;
                    distanceTime = DateTime.Now;
                }
                else if (GetTrackingBody().Position.X - distancePosition.X > 1f)
                {
                    movingSlow = false;
                }
            }
            else
            {
                if (GetTrackingBody().Position.X - distancePosition.X > 1f)
                {
                    movingSlow = false;
                }
            }
        }

        /// <summary>
        /// False before the level starts, during its first 10 seconds, while recovering or
        /// finished, and before any movement. Otherwise it needs movingSlow and more than 5 seconds
        /// since the last recovery ended.
        /// </summary>
        public bool IsStuck
        {
            get
            {
                if (!levelStarted)
                {

                    return false;
                }
                if (DateTime.Now.Subtract(levelStartTime).TotalMilliseconds < 10000)
                {
                    return false;
                }
                return !IsRecovering && !IsFinished && moved && movingSlow && ((DateTime.Now.Subtract(recoverEnd).TotalSeconds) > 5);
            }
        }

        /// <summary>
        /// Recomputed on each call from the chassis X against the current level's finish.
        /// </summary>
        public bool IsFinished
        {
            get { return this._car.Position.X > Level.GetCurrentLevel().GetFinish(); }
        }

        /// <summary>
        /// Freezes the bodies, levels the chassis GetRecoverYOffset units above the checkpoint in
        /// Y, and reseats both wheels at their build offsets; a null checkpoint is ignored.
        /// </summary>
        private void MoveToCheckpoint(Checkpoint point)
        {
            if (point != null)
            {

                speed = 0;
                MakeStatic();

                this._car.Position = new Vector2(point.GetTrackingBody().Position.X,
                                                 point.GetTrackingBody().Position.Y - GetRecoverYOffset());
                this._car.Rotation = 0;

                this._wheelFront.Position = GetFrontWheelPosition();
                this._wheelBack.Position = GetBackWheelPosition();

                this.lowSpeedTime = DateTime.MinValue;
            }
        }

        public virtual int GetRecoverYOffset()
        {
            return 2;
        }

        private void MakeStatic()
        {
            this._car.BodyType = BodyType.Static;
            this._wheelFront.BodyType = BodyType.Static;
            this._wheelBack.BodyType = BodyType.Static;
        }

        /// <summary>
        /// Returns the bodies to dynamic, restores mass and friction, and stamps recoverEnd to
        /// start IsStuck's 5 second grace.
        /// </summary>
        private void CompleteRecover()
        {
            this._wheelFront.BodyType = BodyType.Dynamic;
            this._wheelBack.BodyType = BodyType.Dynamic;
            this._car.BodyType = BodyType.Dynamic;

            SetupMass();

            this.recovering = false;
            this.lowSpeedTime = DateTime.MinValue;
            this.recoverEnd = DateTime.Now;
        }

        public float Speed
        {
            get { return speed; }
        }

        public override Body GetTrackingBody()
        {
            return GetFrontWheel();
        }

        public Body GetFrontWheel()
        {
            return this._wheelFront;
        }

        public Body GetBackWheel()
        {
            return this._wheelBack;
        }

        /// <summary>
        /// Returning false makes Farseer skip the contact. Cat2 contacts are cancelled unless
        /// fixtureA belongs to one of this car's wheels. Accepted contacts play a crash sound when
        /// the car is visible and moving faster than 1 in X or Y.
        /// </summary>
        private bool _car_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (fixtureB.CollisionCategories == Category.Cat2 &&
                fixtureA.Body != this._wheelBack && fixtureA.Body != this._wheelFront)
            {
                return false;
            }

            if (visible)
            {
                if (this.Speed > 1 || this.ySpeed > 1)
                {
                    Sound.PlayCrash();
                }
            }

            return true;
        }

        /// <summary>
        /// Cat1 contacts count as ground touches. Cat2 contacts are cancelled, with an impact sound
        /// when falling faster than 3. Bodies whose UserData prints as "BOX" play the impact sound
        /// above speed 3.
        /// </summary>
        private bool _wheelFront_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (fixtureB.CollisionCategories == Category.Cat1)
                {
                    lastTimeWheelFrontTouchGround = DateTime.Now;
                }

            if (fixtureB.CollisionCategories == Category.Cat2 &&
                fixtureA.Body != this._car && fixtureA.Body != this._car)
            {
                if (this.ySpeed > 3)
                {
                    Sound.PlayImpact();
                }
                return false; //Don't colide with anatomy else then ground
            }
            else if (fixtureB.Body.UserData != null && fixtureB.Body.UserData.ToString() == "BOX")
            {
                if (this.Speed > 3 || this.ySpeed > 3)
                {
                    Sound.PlayImpact();
                }
            }

            return true;
        }

        /// <summary>
        /// Cancels Cat2 contacts like the front wheel; Cat1 contact marks the back wheel as
        /// grounded.
        /// </summary>
        private bool _wheelBack_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (fixtureB.CollisionCategories == Category.Cat2 && fixtureA.Body != this._car &&
                fixtureA.Body != this._car)
            {
                return false; //Don't colide with anatomy else then ground
            }

            if (fixtureB.CollisionCategories == Category.Cat1)
            {
                this.lastTimeWheelBackTouchGround = DateTime.Now;
                wheelBackOffGround = false;

            }

            // The first accepted back-wheel contact starts the level, enabling Accelerate and
            // starting the 10 second stuck grace.
            if (!levelStarted)
            {
                levelStarted = true;
                levelStartTime = DateTime.Now;
            }

            return true;
        }

        private void _wheelFront_OnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
        }

        /// <summary>
        /// Leaving a Cat1 fixture marks the back wheel as off the ground again.
        /// </summary>
        private void _wheelBack_OnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            if (fixtureB.CollisionCategories == Category.Cat1)
            {
                wheelBackOffGround = true;
            }
        }

        /// <summary>
        /// An AI car honks while 3 to 10 units behind the player and faster than both 2 and the
        /// player's speed; the result is false on every path.
        /// </summary>
        protected bool UseHorn(BaseCar playerCar)
        {
            if (IsPlayer || IsStuck || recovering)
            {
                return false;
            }

            if (_car.Position.X < playerCar._car.Position.X)
            {
                if (playerCar._car.Position.X - _car.Position.X < 10)
                {
                    if (playerCar._car.Position.X - _car.Position.X > 3)
                    {
                        if (speed > playerCar.speed && speed > 2)
                        {
                            Sound.PlayHorn(15, GetHornType());
                        }
                           
                    }
                }
            }

            return false;
        }

        protected virtual HornType GetHornType()
        {
            return HornType.Horn1;
        }

        /// <summary>
        /// Compares the raw, unwrapped chassis angle against one radian either way.
        /// </summary>
        private bool IsUpsideDown
        {
            get { return this._car.Rotation > 1.0f || this._car.Rotation < -1.0f; }
        }

        private Boolean CanAccelerate { get; set; }

        /// <summary>
        /// Truck and any unlisted type build a plain BaseCar; the other types build their subclass
        /// with physics bodies.
        /// </summary>
        public static BaseCar CreateByType(World w, float scale, ContentManager content, Vector2 position, CarType ct)
        {
            switch (ct)
            {
                case CarType.Truck: return new BaseCar(w, scale, content, position);
                case CarType.Jeep: return new Jeep(w, scale, content, position);
                case CarType.Bus: return new Bus(w, scale, content, position);
                case CarType.Beetle: return new Beetle(w, scale, content, position);
                case CarType.Coupe: return new Coupe(w, scale, content, position);
                case CarType.Sport: return new Sport(w, scale, content, position);
                case CarType.Roadster: return new Roadster(w, scale, content, position);
                case CarType.Monster: return new Monster(w, scale, content, position);
                default: return new BaseCar(w, scale, content, position);
            }
        }

        /// <summary>
        /// Sprite-only counterpart of the factory above, using each type's constructor without a
        /// world.
        /// </summary>
        public static BaseCar CreateByType(float scale, ContentManager content, Vector2 position, CarType ct)
        {
            switch (ct)
            {
                case CarType.Truck: return new BaseCar(scale, content, position);
                case CarType.Jeep: return new Jeep(scale, content, position);
                case CarType.Bus: return new Bus(scale, content, position);
                case CarType.Beetle: return new Beetle(scale, content, position);
                case CarType.Coupe: return new Coupe(scale, content, position);
                case CarType.Sport: return new Sport(scale, content, position);
                case CarType.Roadster: return new Roadster(scale, content, position); 
                case CarType.Monster: return new Monster(scale, content, position);
                default: return new BaseCar(scale, content, position);
            }
        }
    }
}
