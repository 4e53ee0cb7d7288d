// The start: does the host's part for the menu scene (build index 0). It builds the menu's objects
// from the game's classes as the scene holds them, runs one second of game time and prints what the
// menu shows. The menu is launched twice, as by a player who starts the game again: the first launch
// finds no saved progress and creates it, the second reads it back and fills the menu.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.PrefsFolder = Path.Combine(Path.GetTempPath(), "menu-example-" + Guid.NewGuid().ToString("N"));
        for (int launch = 1; launch <= 2; launch++)
        {
            Host.Reset();
            SaveManager.Instance = null;
            Host.SetScene(0, "Menu");
            SetPlayerValues menu = BuildMenu();
            Host.Run(1f);
            Console.WriteLine("Launch " + launch + ":");
            Console.WriteLine("  name        " + menu.playerNameText.text);
            Console.WriteLine("  coins       " + menu.coinsText.text);
            Console.WriteLine("  sp. coins   " + menu.spCoinsText.text);
            Console.WriteLine("  stars       " + menu.starsText.text);
            Console.WriteLine("  points      " + menu.multiplayerPointsText.text);
            Console.WriteLine("  tickets     " + menu.multiplayerTicketsText.text);
            Console.WriteLine("  blueprints  " + menu.BluePrintText.text);
            Console.WriteLine("  rank badge  " + (menu.multiRankImage.sprite ? menu.multiRankImage.sprite.name : "-"));
            Console.Write("  GS tasks    ");  // the top-down level's five, then the gyro level's
            foreach (Transform icon in GameObject.FindObjectOfType<GSTaskController>().transform)
                Console.Write((icon.GetComponent<Image>().sprite ? icon.GetComponent<Image>().sprite.name : "-") + " ");
            Console.WriteLine();
        }
    }

    static SetPlayerValues BuildMenu()
    {
        GameObject audio = new GameObject("AudioManager");
        audio.SetActive(false);
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        Set(audioManager, "music", audio.AddComponent<AudioSource>());
        Set(audioManager, "sfx", audio.AddComponent<AudioSource>());
        Set(audioManager, "musicClips", new[] { Named(new AudioClip(), "Menu theme") });
        audio.SetActive(true);

        SetPlayerValues menu = new GameObject("PlayerValues").AddComponent<SetPlayerValues>();
        menu.playerNameText = NewText("-");
        menu.coinsText = NewText("-");
        menu.spCoinsText = NewText("-");
        menu.starsText = NewText("-");
        menu.multiplayerPointsText = NewText("-");
        menu.multiplayerTicketsText = NewText("-");
        menu.BluePrintText = NewText("-");
        menu.multiRankImage = new GameObject("RankBadge").AddComponent<Image>();
        menu.multiRankSprites = new Sprite[5];
        for (int i = 0; i < 5; i++)
            menu.multiRankSprites[i] = Named(new Sprite(), "badge " + i);

        GSTaskController tasks = new GameObject("GSTasks").AddComponent<GSTaskController>();
        Image[] td = new Image[5], gyro = new Image[5];
        for (int i = 0; i < 10; i++)
        {
            Image icon = new GameObject("GS task " + i).AddComponent<Image>();
            icon.transform.SetParent(tasks.transform);
            if (i < 5) td[i] = icon; else gyro[i - 5] = icon;
        }
        Set(tasks, "taskIcons", new[] { Named(new Sprite(), "todo"), Named(new Sprite(), "done") });
        Set(tasks, "tdTaskStatusImage", td);
        Set(tasks, "gyroTaskStatusImage", gyro);

        new GameObject("SaveManager").AddComponent<SaveManager>();
        return menu;
    }

    static Text NewText(string text)
    {
        Text t = new GameObject("Text").AddComponent<Text>();
        t.text = text;
        return t;
    }

    static T Named<T>(T obj, string name) where T : UnityEngine.Object
    {
        obj.name = name;
        return obj;
    }

    // Sets a serialized field as the scene file does.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }
}
