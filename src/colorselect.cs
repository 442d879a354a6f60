/*
 * Applies the saved RGB color of the selected car to that car's material whenever this panel is
 * enabled, using the same selectedcar index and per-car color keys as carselector.
 */
using UnityEngine;

public class colorselect : MonoBehaviour 
{
    public GameObject garage;
   
    public MenuCars[] cars;
 
    int selectedCar;

    [System.Serializable]
    public class MenuCars
    {
        public string name;
        public Material material;
        public Color color = new Color(1, 1, 1); 
    }

    void OnEnable()
    {
        SetColor();
    }
    public void SetColor()
    {
        selectedCar = PlayerPrefs.GetInt("selectedcar");
        Color c = new Color(PlayerPrefs.GetFloat(selectedCar + "rc", 1), PlayerPrefs.GetFloat(selectedCar + "gc", 1),  PlayerPrefs.GetFloat(selectedCar + "bc", 1));
        cars[selectedCar].material.color = c;
        cars[selectedCar].color = c;      
    }
}
