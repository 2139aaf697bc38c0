/*
 * Process-wide singleton that holds the player's progress. It stores the best money and time for
 * each level in slots counted from 1, the owned cars, the last unlocked level and the current car.
 * GetInstance creates it on the first call, fills nine zeroed slots in each list, and then loads
 * saved data over them. Spendable money is not stored: TotalMoney works it out as earned level
 * money minus the prices of all owned cars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CarsLibrary.Cars;

namespace CarsLibrary.State
{
    public class PlayerState
    {
        private static PlayerState _instance;

        /// <summary>
        /// The slot for a level is its number minus one. A 0 in _time means no time has been
        /// recorded.
        /// </summary>
        List<int> _money = new List<int>();
        List<int> _time = new List<int>();
        List<CarType> _availableCars = new List<CarType>();

        /// <summary>
        /// Starts at 1. UnlockLevel raises it, but never above MAX_LEVEL.
        /// </summary>
        int lastUnlocked = 1;     
        const int MAX_LEVEL = 9;

        private CarType currentCar;
        

        private PlayerState()
        {
            // Every new state owns the Truck, and TotalMoney subtracts its price like that of any
            // other owned car.
            _availableCars.Add(CarType.Truck);            
        }

        public void Save()
        {
            PersistStorage.Save(this);
        }

        public void Load()
        {
            PersistStorage.Load(this);
        }

        public static PlayerState GetInstance()
        {
                if (_instance == null)
                {
                    _instance = new PlayerState();
                    _instance.LastUnlockedLevel = 1;
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);
                    _instance._time.Add(0);



                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    _instance._money.Add(0);
                    // Load runs after the defaults are in place, so any value it does not set
                    // keeps its default.
                    _instance.Load();

                }
                return _instance;
        }

        internal void SetUnlockedLevel(int l)
        {
            // Unlike UnlockLevel, this path does no range check against MAX_LEVEL.
            LastUnlockedLevel = l;
        }

        public int LastUnlockedLevel
        {


            get { return lastUnlocked; }
            private set
            {
                lastUnlocked = value;
            }
        }


        public bool CanBuyCar(CarType car)
        {
            // Fails when the car is already owned or TotalMoney is below its price. With
            // TotalMoney at 1200, a car priced 1200 can be bought and one priced 1201 cannot.
            if ((!_availableCars.Contains(car)) && (TotalMoney >= BaseCar.GetPrice(car)))
            {
                return true;
            }
            return false;
        }

        public void BuyCar(CarType car)
        {
            if (CanBuyCar(car))
            {
                _availableCars.Add(car);
                // Saved at once, so the purchase and the lower TotalMoney are kept.
                Save();
            }
        }

        public bool OwnsCar(CarType t)
        {
            foreach (CarType c in _availableCars)
            {
                if (c == t)
                    return true;
            }
            return false;
        }

        public void UnlockLevel()
        {
            // With MAX_LEVEL at 9, a call made at level 9 leaves it at 9.
            if (LastUnlockedLevel + 1 <= MAX_LEVEL)
            {
                LastUnlockedLevel++;
            }
        }

        public int GetLevelMoney(int levelNumber)
        {
            // levelNumber counts from 1. A number above the list size returns 0.
            if (_money.Count >= levelNumber)
            {
                return _money[levelNumber - 1];
            }
            else
            {
                return 0;
            }
        }

        public void SetLevelMoney(int levelNumber, int amount)
        {
            // Only the best amount is kept: with 300 stored for a level, 200 is ignored and 500
            // replaces it. Add appends one entry at the end of the list whatever levelNumber is.
            if ((_money.Count >= levelNumber) && (_money[levelNumber-1] < amount))
            {
                _money[levelNumber-1] = amount;
            }
            if (_money.Count < levelNumber)
            {
                _money.Add(amount);
            }
        }


        public bool SetLevelTime(int levelNumber, int time)
        {
            if (_time.Count >= levelNumber)
            {
                // The lower time wins, and a stored 0 counts as empty. A stored 0 accepts any
                // time, and a stored 50 is replaced by 40 but not by 60. Returns true only when
                // the time was stored.
                if (_time[levelNumber - 1] > time || _time[levelNumber - 1] == 0)
                {
                    _time[levelNumber - 1] = time;
                    return true;
                }
            }
            
            if (_time.Count < levelNumber)
            {
                _time.Add(time);
                return true;
            }
            return false;
        }

        public int GetLevelTime(int levelNumber)
        {
            if (_time.Count >= levelNumber)
            {
                return _time[levelNumber - 1];
            }
            else
            {
                return 0;
            }
        }   

        public int TotalMoney
        {
            get
            {
                // For example, levels that earned 500 and 1000, with owned cars priced 0 and 800,
                // give 700.
                int total = 0;
                foreach (int item in _money)
                {
                    total += item;
                }

                foreach (CarType it in _availableCars)
                {
                    total -= BaseCar.GetPrice(it);
                }
                return total;
            }
        }
        
       


        public List<CarType> PurchasedCars
        {
            get { return _availableCars; }
            // The getter returns the live list, so a caller that changes it changes ownership and
            // TotalMoney.
            internal set { _availableCars = value; }
        }
       

	public CarType CurrentCar
	{
		get { return currentCar; }
		set 
        {
            // A car the player does not own is ignored without any message, and the previous car
            // stays.
            if (OwnsCar(value))
            {
                currentCar = value;
            }
        }
	}

        #region WINDOWS
        /// <summary>
        /// Money and Times also expose the live lists. The internal setters replace whole lists, so
        /// their length can differ from nine.
        /// </summary>
        public List<int> Money
        {
            get { return _money; }
            internal set { _money = value; }
        }
        public List<int> Times
        {
            get { return _time; }
            internal set { _time = value; }
        }
        #endregion

    }
}
