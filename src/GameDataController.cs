using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the save: Initialize reads the save file, or starts a new save, and Save writes it. Each field of
/// GameData is written in declaration order, an array as its raw bytes.
/// </summary>
public static class GameDataController
{
	public static bool initialized;
	public static GameData gameData;

	private static string SavePath {
		get { return Application.persistentDataPath + CargaIntro.savePath; }
	}

	public static void Initialize ()
	{
		gameData = new GameData ();
		if (File.Exists (SavePath)) {
			using (BinaryReader reader = new BinaryReader (File.OpenRead (SavePath))) {
				foreach (FieldInfo field in typeof(GameData).GetFields ()) {
					Array array = field.GetValue (gameData) as Array;
					if (array != null) {
						Buffer.BlockCopy (reader.ReadBytes (Buffer.ByteLength (array)), 0, array, 0, Buffer.ByteLength (array));
					} else {
						field.SetValue (gameData, Convert.ChangeType (reader.ReadInt64 (), field.FieldType));
					}
				}
			}
		}
		initialized = true;
	}

	public static void Save ()
	{
		Directory.CreateDirectory (Path.GetDirectoryName (SavePath));
		using (BinaryWriter writer = new BinaryWriter (File.Create (SavePath))) {
			foreach (FieldInfo field in typeof(GameData).GetFields ()) {
				Array array = field.GetValue (gameData) as Array;
				if (array != null) {
					byte[] bytes = new byte[Buffer.ByteLength (array)];
					Buffer.BlockCopy (array, 0, bytes, 0, bytes.Length);
					writer.Write (bytes);
				} else {
					writer.Write (Convert.ToInt64 (field.GetValue (gameData)));
				}
			}
		}
	}
}
