/*
 * Drives a garage menu that cycles through an array of cars, tracks which one is being browsed
 * (currentCar) and which one is chosen (selectedCar), and lets the player buy or select cars with
 * points from the stored record. Ownership, selection, points and per-car RGB colors are all kept
 * in PlayerPrefs, so OnEnable reloads them before anything else runs. NextCar, PrevCar, BuyCar and
 * SelectCar change the indices or stored values, then call ButtonsUpdate to show the buttons and
 * price that fit the new state. ChangeColor hands control to the color panel and disables this
 * object.
 */
using UnityEngine;

public class carselector : MonoBehaviour 
{
    public GameObject garage;
    public GameObject colorPanel;
    public GameObject buyButton;
    public GameObject selectButton;
    public GameObject customizeButton;
    public GameObject carName;
    public GameObject priceValue;
    public GameObject priceGO;   
    public GameObject odometer;
    public GameObject selectedGameCar;
    /// <summary>
    /// Indices into this array are the car numbers used in every PlayerPrefs key, and the
    /// colorselect cars array is read with the same indices.
    /// </summary>
    public MenuCars[] menuCars;

    /// <summary>
    /// Index of the car chosen to drive, persisted under selectedcar.
    /// </summary>
    int selectedCar;
    /// <summary>
    /// Index of the car on show, which can differ from selectedCar while browsing.
    /// </summary>
    int currentCar;

    /// <summary>
    /// Ownership flag for currentCar: 1 once bought, 0 by default when no key is stored.
    /// </summary>
    int carStatus;
    /// <summary>
    /// Spendable points, mirrored from the highwayracer_record key and shown on the odometer.
    /// </summary>
    int points;
    
    [System.Serializable]
    public class MenuCars
    {
        public string name;
        public GameObject menuCar;
        public GameObject gameCar;
        public GameObject gameCarCamera;
        public GameObject hands;
        public GameObject dashboard;
        public int cost;
    }


    void Start()
    {
        
    }

    void Update()
    {
        // P adds 10000 to the stored record, while O clears all PlayerPrefs and so resets points
        // to 0; both refresh the odometer.
        if (Input.GetKeyDown("p"))
        {
            PlayerPrefs.SetInt("highwayracer_record", points + 10000);
            points = PlayerPrefs.GetInt("highwayracer_record");
            odometer.GetComponent<Odometer>().SetValue(points);
        }
        if (Input.GetKeyDown("o"))
        {
            PlayerPrefs.DeleteAll();
            points = PlayerPrefs.GetInt("highwayracer_record");
            odometer.GetComponent<Odometer>().SetValue(points);
        }
    }
    void OnEnable()
    {
        selectedCar = PlayerPrefs.GetInt ("selectedcar");
        points = PlayerPrefs.GetInt("highwayracer_record");
        currentCar = selectedCar;
        // Read before ButtonsUpdate, which decides the buttons from carStatus and points.
        carStatus = PlayerPrefs.GetInt("currentcar"+currentCar+"status");
        carName.GetComponent<UILabel>().text = menuCars[currentCar].name;
        garage.SetActive(true);
        for (int i = 0; i <= menuCars.Length-1; i++)
        {
            menuCars[i].menuCar.SetActive(false);
        }
           
        menuCars[selectedCar].gameCar.GetComponent<BrakeLights>().brakeLights.SetFloat("_Intensity", 0);
        menuCars[selectedCar].menuCar.SetActive(true); 
        selectedGameCar = menuCars[selectedCar].gameCar;
        ButtonsUpdate();


        //set menu car's color
        colorselect color = colorPanel.GetComponent<colorselect>();
        // Missing color keys default to 1, so a car with no saved color shows as white.
        for (int i = 0; i < menuCars.Length; i++)
        {
            Color carColor = new Color(PlayerPrefs.GetFloat(i.ToString() + "rc", 1), PlayerPrefs.GetFloat(i.ToString() + "gc", 1), PlayerPrefs.GetFloat(i.ToString() + "bc", 1));
            color.cars[i].material.color = carColor;
            color.cars[i].color = carColor;
        }
    }
    public void NextCar()
    {
        for (int i = 0; i <= menuCars.Length - 1; i++)
        {
            menuCars[i].menuCar.SetActive(false);
        }
        currentCar = currentCar + 1;
        // Wraps past the last car back to 0; PrevCar wraps the other way, so with 4 cars going
        // back from 0 lands on 3.
        if (currentCar > menuCars.Length - 1)
            currentCar = 0;

        carStatus = PlayerPrefs.GetInt("currentcar" + currentCar + "status");
        carName.GetComponent<UILabel>().text = menuCars[currentCar].name;
        ButtonsUpdate();
        menuCars[currentCar].gameCar.GetComponent<BrakeLights>().brakeLights.SetFloat("_Intensity", 0);
        menuCars[currentCar].menuCar.SetActive(true);
        // Stores the browsed index under currentcar, a key separate from selectedcar.
        PlayerPrefs.SetInt("currentcar", currentCar);
    }    

    public void PrevCar()
    {
        for (int i = 0; i <= menuCars.Length - 1; i++)
        {
            menuCars[i].menuCar.SetActive(false);
        }
        currentCar = currentCar - 1;
        if (currentCar < 0)
            currentCar = menuCars.Length - 1;

        carStatus = PlayerPrefs.GetInt("currentcar"+currentCar+"status");
        carName.GetComponent<UILabel>().text = menuCars[currentCar].name;
        ButtonsUpdate();
        menuCars[currentCar].gameCar.GetComponent<BrakeLights>().brakeLights.SetFloat("_Intensity", 0);
        menuCars[currentCar].menuCar.SetActive(true);
        PlayerPrefs.SetInt("currentcar", currentCar);
    }
    public void BuyCar()
    {
        // ButtonsUpdate shows the buy button only when cost <= points, so with 3000 points and a
        // cost of 2500 the record drops to 500.
        PlayerPrefs.SetInt("highwayracer_record", points - menuCars[currentCar].cost);
        points = PlayerPrefs.GetInt("highwayracer_record");
        PlayerPrefs.SetInt("currentcar" + currentCar + "status", 1);
        carStatus = 1;
        odometer.GetComponent<Odometer>().SetValue(points);
        // A purchased car becomes the selected one at once, which also refreshes the buttons.
        SelectCar();
    }
    public void SelectCar()
    {        
        PlayerPrefs.SetInt("selectedcar", currentCar);      
        selectedCar = currentCar;
        selectedGameCar = menuCars[selectedCar].gameCar;
        ButtonsUpdate();
    }   
    public void ChangeColor()
    {
        buyButton.SetActive(false);
        selectButton.SetActive(false);
        colorPanel.SetActive(true);
        for (int i = 0; i <= menuCars.Length - 1; i++)
        {
            menuCars[i].menuCar.SetActive(false);
        }
        
        // Shows the selected car rather than the browsed one, since colorselect reads selectedcar.
        menuCars[selectedCar].menuCar.SetActive(true);
        customizeButton.SetActive(true);
        // Enabling the color panel runs its OnEnable, which loads the selected car's saved color
        // before this selector hides itself.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Car 0 counts as owned whatever its status key says. For the other cars, unowned and
    /// unaffordable shows only the price, unowned and affordable adds the buy button, owned but not
    /// selected shows select, and the selected car shows customize. For example, cost 5000 with
    /// 3000 points and status 0 gives the price with no buttons.
    /// </summary>
    void ButtonsUpdate()
    {        
        if (currentCar == 0 && currentCar != selectedCar)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(true);
            customizeButton.SetActive(false);
            priceGO.SetActive(false);
        }
        else if (currentCar == 0 && currentCar == selectedCar)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(false);
            customizeButton.SetActive(true);
            priceGO.SetActive(false);
        }
        else if (menuCars[currentCar].cost > points && carStatus == 0)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(false);
            customizeButton.SetActive(false);
            priceValue.GetComponent<UILabel>().text = menuCars[currentCar].cost.ToString();
            priceGO.SetActive(true);
        }
        else if (menuCars[currentCar].cost <= points && carStatus == 0)
        {
            buyButton.SetActive(true);
            selectButton.SetActive(false);
            customizeButton.SetActive(false);
            priceValue.GetComponent<UILabel>().text = menuCars[currentCar].cost.ToString();
            priceGO.SetActive(true);
        }        
        else if (carStatus==1 && currentCar != selectedCar)
        {
            buyButton.SetActive(false);
            selectButton.SetActive(true);
            customizeButton.SetActive(false);
            priceGO.SetActive(false);
        }      
        else 
        {
            buyButton.SetActive(false);
            selectButton.SetActive(false);
            customizeButton.SetActive(true);
            priceGO.SetActive(false);           
        }
    }   
}
