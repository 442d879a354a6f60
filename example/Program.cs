/*
 * Runs a console version of the garage menu: the top-level lines read commands until input ends
 * and print the screen after each one. Garage builds the scene's objects and components while the
 * menu is switched off, then switches it on so that OnEnable reaches the menu's scripts only after
 * every reference is set. Run checks the shape of each command. It then clicks a shown control,
 * fakes a key press for one Update, moves a slider and fires its change handler, or runs the score
 * action. State is shared through the components and the engine's static PlayerPrefs and Input.
 */
using System;
using System.Globalization;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

// Screen interpolates floats with the current culture, so this keeps colours printed as "0.5"
// rather than "0,5", matching the invariant parsing in Run.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var garage = new Garage();
Console.WriteLine(Garage.Commands);
Console.WriteLine(garage.Screen());
// The loop stops when ReadLine returns null at the end of input.
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(garage.Run(line));

/// <summary>
/// Plays the engine's part for the garage menu: builds what the scene would hold, then passes typed
/// commands to the scripts as Unity, NGUI and PlayMaker would.
/// </summary>
public class Garage
{
    public const string Commands = "commands: next, prev, buy, select, customize, back, key <p|o>, r|g|b <0..1>, score <number>";

    public readonly carselector menu;
    public readonly colorselect panel;
    public readonly rgbcarcolor[] sliders = new rgbcarcolor[3];

    public Garage()
    {
        var menuObject = new GameObject("menu");
        // The menu starts off because SetActive(true) at the end only sends OnEnable when the
        // object was inactive; without this the menu's scripts would never get OnEnable.
        menuObject.SetActive(false);
        menu = menuObject.AddComponent<carselector>();
        menu.garage = new GameObject("garage");
        menu.buyButton = new GameObject("Buy");
        menu.selectButton = new GameObject("Select");
        menu.customizeButton = new GameObject("Customize");
        menu.carName = Label("carName");
        menu.priceValue = Label("priceValue");
        menu.priceGO = new GameObject("price");
        menu.odometer = Label("odometer");
        menu.odometer.AddComponent<Odometer>();
        menu.colorPanel = new GameObject("colorPanel");
        // The panel stays hidden until customizing; turning it on then sends OnEnable to its
        // scripts and to the sliders parented under it.
        menu.colorPanel.SetActive(false);
        panel = menu.colorPanel.AddComponent<colorselect>();
        panel.garage = menu.garage;

        string[] names = { "Coupe", "Pickup", "Roadster", "Racer" };
        // Costs line up with names by index, and the index is the car number used in saved keys;
        // for example, car 1 is Pickup at 5000.
        int[] costs = { 0, 5000, 20000, 50000 };
        menu.menuCars = new carselector.MenuCars[names.Length];
        panel.cars = new colorselect.MenuCars[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var gameCar = new GameObject(names[i]);
            gameCar.AddComponent<BrakeLights>().brakeLights = new Material();
            // The menu model and the game car are separate objects with the same name; Screen
            // finds the selection by comparing gameCar with selectedGameCar.
            menu.menuCars[i] = new carselector.MenuCars { name = names[i], cost = costs[i], menuCar = new GameObject(names[i]), gameCar = gameCar };
            // The panel's entry i must describe the same car as menuCars[i], because Screen reads
            // the colour at the index it found in menuCars.
            panel.cars[i] = new colorselect.MenuCars { name = names[i], material = new Material() };
        }
        for (int i = 0; i < sliders.Length; i++)
        {
            var slider = new GameObject(((rgbcarcolor.RGB)i).ToString());
            // Parenting under the panel lets the panel's activation send OnEnable to each slider
            // too.
            slider.transform.SetParent(menu.colorPanel.transform);
            slider.AddComponent<UISlider>();
            sliders[i] = slider.AddComponent<rgbcarcolor>();
            // Slider i holds the enum value i, so Run can index sliders by the value parsed from
            // "r", "g" or "b".
            sliders[i].rgb = (rgbcarcolor.RGB)i;
            sliders[i].colorSelect = menu.colorPanel;
        }
        // This sends OnEnable to the menu's scripts, now that all of their fields are wired.
        menuObject.SetActive(true);
    }

    static GameObject Label(string name)
    {
        var label = new GameObject(name);
        label.AddComponent<UILabel>();
        return label;
    }

    /// <summary>Passes one typed command to the scripts and tells what the screen shows after it.</summary>
    public string Run(string line)
    {
        // An empty or blank line yields no words and a null command, which fails the length check
        // and prints the command list.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        float number = 0;
        bool withArgument = command is "key" or "r" or "g" or "b" or "score";
        // Plain commands need exactly one word and the others need exactly two. Apart from "key",
        // the second word must parse as an invariant float, so "r 0,5" or "next x" only returns
        // the command list.
        if (words.Length != (withArgument ? 2 : 1)
            || withArgument && command != "key" && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return Commands;
        // Visibility is read before the command runs, so a command only reaches what was shown
        // when it was typed.
        bool menuShown = menu.gameObject.activeSelf, panelShown = menu.colorPanel.activeSelf;
        switch (command)
        {
            case "next": return Click(menuShown, menu.NextCar);
            case "prev": return Click(menuShown, menu.PrevCar);
            // A hidden button can't be clicked, so buy, select and customize also need their
            // button to be active.
            case "buy": return Click(menuShown && menu.buyButton.activeSelf, menu.BuyCar);
            case "select": return Click(menuShown && menu.selectButton.activeSelf, menu.SelectCar);
            case "customize": return Click(menuShown && menu.customizeButton.activeSelf, menu.ChangeColor);
            case "back":
                return Click(panelShown, () =>
                {
                    menu.colorPanel.SetActive(false);
                    // Switching the menu back on sends OnEnable to its scripts again.
                    menu.gameObject.SetActive(true);
                });
            case "key":
                return Click(menuShown, () =>
                {
                    // This fakes one frame: GetKeyDown matches the key during this Update only,
                    // and clearing it stops later frames from seeing it.
                    Input.keyDown = words[1];
                    menu.gameObject.SendMessage("Update");
                    Input.keyDown = null;
                });
            case "r": case "g": case "b":
                rgbcarcolor slider = sliders[(int)Enum.Parse<rgbcarcolor.RGB>(command)];
                return Click(panelShown, () =>
                {
                    slider.GetComponent<UISlider>().value = number;
                    // Setting the value alone does nothing; the change handler is what the slider
                    // would call on a change.
                    slider.onValueChange();
                });
            case "score":
                var action = new SetLevelScoreMeta { levelScore = new FsmFloat { Value = number } };
                // The action runs once on its own, outside any state machine; the reply shows the
                // metadata it left and whether it called Finish.
                action.OnEnter();
                return $"Everyplay score {Everyplay.metadata["score"]}; action finished: {action.Finished}";
            default: return Commands;
        }
    }

    string Click(bool shown, Action click)
    {
        // A control that isn't shown ignores the command and leaves the screen unchanged.
        if (!shown)
            return "not shown: nothing happens";
        click();
        return Screen();
    }

    public static string Text(GameObject label) => label.GetComponent<UILabel>().text;

    /// <summary>The names of the menu's buttons that are shown.</summary>
    public string[] Buttons() =>
        new[] { menu.buyButton, menu.selectButton, menu.customizeButton }.Where(b => b.activeSelf).Select(b => b.name).ToArray();

    /// <summary>One line of what the screen shows.</summary>
    public string Screen()
    {
        // The selected game car must be one of the cars; otherwise the index is -1 and the next
        // line throws.
        int car = Array.FindIndex(menu.menuCars, c => c.gameCar == menu.selectedGameCar);
        Color color = panel.cars[car].material.color;
        // The price appears only while its object is active, and the buttons only while the menu
        // is shown instead of the colour panel.
        return $"car {Text(menu.carName)} | odometer {Text(menu.odometer)}"
            + (menu.priceGO.activeSelf ? $" | price {Text(menu.priceValue)}" : "")
            + (menu.gameObject.activeSelf ? $" | buttons: {string.Join(" ", Buttons())}" : " | colour panel open")
            + $" | selected {menu.menuCars[car].name}, colour {color.r} {color.g} {color.b}";
    }
}
