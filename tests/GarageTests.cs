/*
 * Checks the garage end to end: each test seeds saved values, builds a fresh Garage, drives it
 * with the same command strings the console accepts, and then asserts on labels, shown buttons,
 * colours and the saved values. Saved values live in a static store, so every test starts by
 * wiping it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, through the garage that the example builds and the commands as it passes them.
public class GarageTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test and stops saved
    /// values leaking from one test into the next.
    /// </summary>
    public GarageTests() => PlayerPrefs.DeleteAll();

    [Fact]
    public void OpeningTheGarageShowsTheSavedCarAndEveryCarsColour()
    {
        // "currentcar1status" set to 1 marks car 1 as owned, "selectedcar" holds the selected
        // car's number, and "1rc" holds car 1's red channel.
        PlayerPrefs.SetInt("currentcar1status", 1);
        PlayerPrefs.SetInt("selectedcar", 1);
        PlayerPrefs.SetFloat("1rc", 0.2f);
        var garage = new Garage();

        Assert.Equal("Pickup", Garage.Text(garage.menu.carName));
        Assert.Equal(new[] { "Customize" }, garage.Buttons());
        // Only the selected car's menu model is shown.
        Assert.Equal(new[] { false, true, false, false }, garage.menu.menuCars.Select(c => c.menuCar.activeSelf));
        Assert.Equal(new Color(0.2f, 1, 1), garage.panel.cars[1].material.color);
        // A car with no saved colour gets 1 in each channel.
        Assert.Equal(new Color(1, 1, 1), garage.panel.cars[0].material.color);
    }

    [Fact]
    public void BrowsingWrapsAndShowsPriceAndButtonsByPointsAndOwnership()
    {
        // With 25000 points and only Pickup owned, Roadster (20000) is affordable and offers Buy,
        // while Racer (50000) shows its price with no buttons.
        PlayerPrefs.SetInt("highwayracer_record", 25000);
        PlayerPrefs.SetInt("currentcar1status", 1);
        PlayerPrefs.SetInt("selectedcar", 1);
        var garage = new Garage();

        garage.Run("next");
        Assert.Equal(new[] { "Buy" }, garage.Buttons());
        Assert.Equal("20000", Garage.Text(garage.menu.priceValue));
        garage.Run("next");
        Assert.Empty(garage.Buttons());
        Assert.Equal("50000", Garage.Text(garage.menu.priceValue));
        Assert.True(garage.menu.priceGO.activeSelf);
        // Next from the last car wraps to Coupe, which costs 0 and is shown without a price; prev
        // from Coupe wraps back to Racer.
        garage.Run("next");
        Assert.Equal("Coupe", Garage.Text(garage.menu.carName));
        Assert.Equal(new[] { "Select" }, garage.Buttons());
        Assert.False(garage.menu.priceGO.activeSelf);
        garage.Run("prev");
        Assert.Equal("Racer", Garage.Text(garage.menu.carName));
    }

    [Fact]
    public void BuyingACarSpendsItsCostAndSelectsIt()
    {
        PlayerPrefs.SetInt("highwayracer_record", 12000);
        var garage = new Garage();
        garage.Run("next");
        garage.Run("buy");

        // 12000 minus Pickup's 5000 leaves 7000, and the odometer shows the new total.
        Assert.Equal(7000, PlayerPrefs.GetInt("highwayracer_record"));
        Assert.Equal("7000", Garage.Text(garage.menu.odometer));
        Assert.Equal(1, PlayerPrefs.GetInt("currentcar1status"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedcar"));
        Assert.Equal(new[] { "Customize" }, garage.Buttons());
    }

    [Fact]
    public void SelectingAnOwnedCarSavesIt()
    {
        // Pickup is owned but not selected, so Select is offered instead of Customize.
        PlayerPrefs.SetInt("currentcar1status", 1);
        var garage = new Garage();
        garage.Run("next");
        Assert.Equal(new[] { "Select" }, garage.Buttons());

        garage.Run("select");
        Assert.Equal(1, PlayerPrefs.GetInt("selectedcar"));
        Assert.Equal(new[] { "Customize" }, garage.Buttons());
    }

    [Fact]
    public void EachSliderLoadsSavesAndAppliesTheSelectedCarsColour()
    {
        // Car 2 is owned and selected, so Customize is shown.
        PlayerPrefs.SetInt("currentcar2status", 1);
        PlayerPrefs.SetInt("selectedcar", 2);
        var garage = new Garage();
        garage.Run("customize");
        Assert.True(garage.menu.colorPanel.activeSelf);
        Assert.False(garage.menu.gameObject.activeSelf);

        garage.Run("g 0.5");
        // The green slider saves under "2gc" and colours car 2's material at once.
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("2gc", 1));
        Assert.Equal(new Color(1, 0.5f, 1), garage.panel.cars[2].material.color);

        garage.Run("back");
        // Reopening the panel sends OnEnable to the sliders again, and they reload the saved
        // channels as 1, 0.5 and 1.
        garage.Run("customize");
        Assert.Equal(new[] { 1, 0.5f, 1 }, garage.sliders.Select(s => s.GetComponent<UISlider>().value));
    }

    [Fact]
    public void DebugKeysAddPointsAndWipeEverySavedValue()
    {
        PlayerPrefs.SetInt("highwayracer_record", 500);
        PlayerPrefs.SetInt("currentcar1status", 1);
        PlayerPrefs.SetFloat("1rc", 0.2f);
        var garage = new Garage();

        // The p key adds 10000 points: 500 becomes 10500.
        garage.Run("key p");
        Assert.Equal(10500, PlayerPrefs.GetInt("highwayracer_record"));
        Assert.Equal("10500", Garage.Text(garage.menu.odometer));

        // The o key wipes every saved value, so the getters fall back to their defaults: 0 for
        // ints and the given 1 for the colour.
        garage.Run("key o");
        Assert.Equal(0, PlayerPrefs.GetInt("highwayracer_record"));
        Assert.Equal("0", Garage.Text(garage.menu.odometer));
        Assert.Equal(0, PlayerPrefs.GetInt("currentcar1status"));
        Assert.Equal(1, PlayerPrefs.GetFloat("1rc", 1));
    }

    [Fact]
    public void SetLevelScoreMetaSendsTheScoreToEveryplayAndFinishes()
    {
        // "1234.5" parses as a float, and the action should hand that value to Everyplay as the
        // score and then finish.
        string shown = new Garage().Run("score 1234.5");

        Assert.Equal(1234.5f, Everyplay.metadata["score"]);
        Assert.EndsWith("finished: True", shown);
    }
}
