// Starts the app as the Unity player does: scene 0 loads, then the player console reads stdin.
using System;
using System.IO;
using UnityEngine;

Application.persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistent");
Application.dataPath = Path.Combine(AppContext.BaseDirectory, "app.apk");
Scenes.Conn2dbUrl = Environment.GetEnvironmentVariable("CONN2DB_URL") ?? Scenes.Conn2dbUrl;
Scenes.Register();
Player.LoadScene(0);
Player.Run(Console.In);
