/*
 * Generates a yearly list of cars for sale and lets the player buy and sell them. CarsAvailable
 * rebuilds two parallel collections: the cars list of Car values and carList's display strings.
 * These must stay in the same order, because buyCar and GetCar index both with
 * carList.SelectedIndex. Buying moves a car into player.cars and ownedCarList; selling removes it
 * from both and credits its full value to the bank balance. SelectCar and SelectOwnedCar recover a
 * car's name from the selected display string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class CarHandler : MonoBehaviour
{
    public static CarHandler instance;
    
    public ListView carList;
    public ListView ownedCarList;
    /// <summary>
    /// Display name without the price suffix, set by SelectCar or SelectOwnedCar.
    /// </summary>
    public string selectedCarName;
    public List<Car> cars = new List<Car>();
    public You player;

    /// <summary>
    /// Lower-case vowels used to choose between "a" and "an" before the vehicle type.
    /// </summary>
    private char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    /// <summary>
    /// Holds one generated vehicle. Because it is a struct, reading it from a list gives a copy, so
    /// a change such as setting owned in GetCar reaches a list only when that copy is added.
    /// </summary>
    [Serializable]
    public struct Car
    {
        public string name;
        public float engineSize;
        public enum fuelType {Diesel, Electric, Petrol}
        public string vehicleType;
        public fuelType _fuelType;
        public enum gearbox {Automatic, Manual}
        public gearbox _gearbox;
        public int numberOfDoors;
        public int value;
        public bool owned;
    }

    private void Awake()
    {
        instance = this;
    }

    public void Start()
    {
        carList.Start();
        ownedCarList.Start();
    }

    /// <summary>
    /// Clears both parallel collections, then makes eight passes. Each pass may add a standard car
    /// and has a 1-in-10 chance (Range(0, 10) returns 0 to 9) of also adding a sports car, so the
    /// two kinds appear interleaved in the list.
    /// </summary>
    public void CarsAvailable()
    {
        cars.Clear();
        if(carList.DataSource.Count > 0)
            carList.Clear();
        for (int i = 0; i < 8; i++)
        {
            if (UnityEngine.Random.Range(0, 1) == 0)
            {
                generateCar();
            }
            
            if(UnityEngine.Random.Range(0, 10) == 0) {
                generateSportsCar();
            }
               
        }
    }

    void generateCar() {
        Car car = new Car();

        if (UnityEngine.Random.Range(0, 2) == 0) {
            car.numberOfDoors = 2;
        }
        else {
            car.numberOfDoors = 5;
        }
                    
        // A random float between 1 and 2.1, rounded to one decimal, so engine sizes run from 1.0
        // to 2.1 litres.
        car.engineSize = (float)Math.Round(UnityEngine.Random.Range(1f, 2.1f), 1);
        // The int overload of Range excludes its maximum, so adding 1 to the last enum value lets
        // every fuel type be chosen; the gearbox line below works the same way.
        car._fuelType = (Car.fuelType)UnityEngine.Random.Range(0, (int)Car.fuelType.Petrol + 1);
        car._gearbox = (Car.gearbox)UnityEngine.Random.Range(0, (int)Car.gearbox.Manual + 1);
        car.vehicleType = "Car";

        int costOfVehicle = UnityEngine.Random.Range(750, 2000);
        // Dealer tax scales with the door count: cost times 11 times doors, divided by 10 in
        // integer arithmetic. For a cost of 1,000 with 5 doors: 1,000 × 55 / 10 = 5,500; with 2
        // doors it is 2,200.
        int dealerTax = (costOfVehicle * (11 * car.numberOfDoors)) / 10;
        int fuelTypeTax = 0;

        if (car._fuelType == Car.fuelType.Petrol) {
            fuelTypeTax = UnityEngine.Random.Range(500, 2500);
        }
        else if(car._fuelType == Car.fuelType.Diesel) {
            fuelTypeTax = UnityEngine.Random.Range(1000, 3000);
        }
        else if(car._fuelType == Car.fuelType.Electric) {
            fuelTypeTax = UnityEngine.Random.Range(4500, 6000);
        }
        
        // Electric cars leave the engine size out of the name, e.g. "5 door electric car" against
        // "1.6L engine, 5 door petrol car".
        if(car._fuelType == Car.fuelType.Electric)            
            car.name = car.numberOfDoors + " door " + car._fuelType.ToString().ToLower() + " " + car.vehicleType.ToLower();
        else                  
            car.name = car.engineSize + "L engine, " + car.numberOfDoors + " door " + car._fuelType.ToString().ToLower() + " " + car.vehicleType.ToLower();

        // The value is the sum of the three parts: for example, 1,000 + 5,500 + a petrol tax of
        // 1,200 gives 7,700.
        car.value = costOfVehicle + dealerTax + fuelTypeTax;

        cars.Add(car);
        // Integer division truncates the shown price, so 7,700 is listed as "(7k)".
        int moneyInUnits = car.value / 1000;
        carList.DataSource.Add(car.name + " (" + moneyInUnits.ToString() + "k)");
    }

        /// <summary>
        /// Uses the same pricing as generateCar, but with a fixed two doors, 5.0 to 8.1 litre
        /// engines and a base cost from 15,000 to 54,999. The dealer tax is therefore 2.2 times the
        /// cost: 50,000 gives 110,000 before fuel tax.
        /// </summary>
        void generateSportsCar() {
        Car car = new Car();

        car.numberOfDoors = 2;
        car.engineSize = (float)Math.Round(UnityEngine.Random.Range(5f, 8.1f), 1);
        car._fuelType = (Car.fuelType)UnityEngine.Random.Range(0, (int)Car.fuelType.Petrol + 1);
        car._gearbox = (Car.gearbox)UnityEngine.Random.Range(0, (int)Car.gearbox.Manual + 1);
        car.vehicleType = "Sports Car";

        int costOfVehicle = UnityEngine.Random.Range(15000, 55000);
        int dealerTax = (costOfVehicle * (11 * car.numberOfDoors)) / 10;
        int fuelTypeTax = 0;

        if (car._fuelType == Car.fuelType.Petrol) {
            fuelTypeTax = UnityEngine.Random.Range(500, 2500);
        }
        else if(car._fuelType == Car.fuelType.Diesel) {
            fuelTypeTax = UnityEngine.Random.Range(1000, 3000);
        }
        else if(car._fuelType == Car.fuelType.Electric) {
            fuelTypeTax = UnityEngine.Random.Range(4500, 6000);
        }
        
        if(car._fuelType == Car.fuelType.Electric)            
            car.name = car.numberOfDoors + " door " + car._fuelType.ToString().ToLower() + " " + car.vehicleType.ToLower();
        else                  
            car.name = car.engineSize + "L engine, " + car.numberOfDoors + " door " + car._fuelType.ToString().ToLower() + " " + car.vehicleType.ToLower();

        car.value = costOfVehicle + dealerTax + fuelTypeTax;

        cars.Add(car);
        int moneyInUnits = car.value / 1000;
        carList.DataSource.Add(car.name + " (" + moneyInUnits.ToString() + "k)");
    }

    public void SelectCar()
    {
        // Cuts the display string at the first "(" and trims it, turning "1.6L engine, 5 door
        // petrol car (7k)" back into the name; a string with no "(" is kept whole.
        selectedCarName = carList.DataSource[carList.SelectedIndex];
        int startIndex = selectedCarName.IndexOf("(");

        if(startIndex > 0)
            selectedCarName = selectedCarName.Substring(0, startIndex).Trim();
    }

    public void SelectOwnedCar()
    {
        selectedCarName = ownedCarList.DataSource[ownedCarList.SelectedIndex];
        int startIndex = selectedCarName.IndexOf("(");

        if(startIndex > 0)
            selectedCarName = selectedCarName.Substring(0, startIndex).Trim();
    }

    //called when Buy Button is pressed
    public void buyCar()
    {
        // SelectedIndex is -1 when no row is selected.
        if (carList.SelectedIndex == -1) {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a vehicle...");
        }
        else {
            // The carList selection index is used directly on cars, which only matches while both
            // lists are in the same order.
            Car currentCar = cars[carList.SelectedIndex];

            if (player.bankBalance >= currentCar.value)
            {
                GetCar(currentCar);
            }
            else if (player.bankBalance < currentCar.value)
            {
                EventHandler.instance.GeneralAlert(":(", "You can't afford this " + currentCar.vehicleType.ToLower() + ".");
            }
        }
    }

    /// <summary>
    /// Charges the full value, reports the achievement unless achievements are disabled, and adds
    /// the car to the owned collections. The final removals use carList.SelectedIndex rather than
    /// tempCar, so the selected row must be the car passed in. Setting owned changes only the copy
    /// stored in player.cars.
    /// </summary>
    public void GetCar(Car tempCar)
    {
        string article = string.Empty;

        // Checks the first letter of the lower-cased type; "car" and "sports car" both get "a ".
        if (vowels.Contains(tempCar.vehicleType.ToLower()[0]))
        {
            article = "an ";
        }
        else
        {
            article = "a ";
        }

        EventHandler.instance.GeneralAlert("Congratulations!", "You bought the " + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0"));
        EventHandler.instance.GenericEvent("\nI bought " + article + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0") + ".", false);
        player.bankBalance -= tempCar.value;

        if (!CustomCharacterHandler.instance.disableAchievements)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_DRIVE_SAFELY", 100.0f, (bool success) => { });
        }

        tempCar.owned = true;
        player.cars.Add(tempCar);
        ownedCarList.Add(tempCar.name);
        cars.RemoveAt(carList.SelectedIndex);
        carList.DataSource.RemoveAt(carList.SelectedIndex);
    }

    //called when Sell button is pressed
    public void sellCar()
    {
        // Like buyCar, this uses one index for both ownedCarList and player.cars, so the two must
        // be in the same order.
        if (ownedCarList.SelectedIndex == -1) {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a vehicle...");
        }
        else {
            Car currentCar = player.cars[ownedCarList.SelectedIndex];
            CarSold(currentCar);
        }
    }

    /// <summary>
    /// Credits the full stored value, the same amount that was paid. Remove on the struct list
    /// drops the first entry that is equal field by field, and the display list loses the first
    /// entry with the same name, so identical cars are sold one at a time.
    /// </summary>
    public void CarSold(Car tempCar)
    {
        string article = string.Empty;

        if (vowels.Contains(tempCar.vehicleType.ToLower()[0]))
        {
            article = "an ";
        }
        else
        {
            article = "a ";
        }

        EventHandler.instance.GeneralAlert("Congratulations!", "You sold the " + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0"));
        EventHandler.instance.GenericEvent("\nI sold " + article + tempCar.vehicleType.ToLower() + " for " + tempCar.value.ToString("N0") + ".", false);
        player.bankBalance += tempCar.value;
        player.cars.Remove(tempCar);
        ownedCarList.DataSource.Remove(tempCar.name);
    }
}
