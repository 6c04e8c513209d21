using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;


public class SaveLoad : MonoBehaviour {
	
	public static List<Game> savedGames = new List<Game>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void Save(){

		// The current game is added before writing, so the file holds every game saved this
		// session plus any that were loaded.
		savedGames.Add(Game.current);
		DataContractSerializer serializer = new DataContractSerializer(typeof(List<Game>));
		FileStream file = File.Create (Application.persistentDataPath + "/savedGames.gd"); //you can call it anything you want
		try {
			serializer.WriteObject(file, SaveLoad.savedGames);
		} finally {
			file.Close();
		}
	}
	
	public static void Load(){
		if(File.Exists(Application.persistentDataPath + "/savedGames.gd"))
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(List<Game>));
			FileStream file = File.Open (Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
			try {
				// The loaded list replaces the in-memory one completely.
				SaveLoad.savedGames = (List<Game>)serializer.ReadObject(file);
			} catch (SerializationException) {
				// unreadable save file: keep the current list
			} finally {
				file.Close();
			}
			
		}
	}
	
}
