/*
 * Reads the Total/GamesOrder pref, a list of three-letter codes joined by underscores, and numbers
 * the codes by position. The image on each entry of gameObjects then gets the material whose name
 * matches the code at the same position. Any exception stops the pass quietly, and the action
 * never calls Finish.
 */
namespace HutongGames.PlayMaker.Actions
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	public class Total_IAPGamesOrder : FsmStateAction
	{
		public FsmGameObject[] gameObjects;
		public FsmMaterial[] gameMaterials;

		Dictionary<string,string> defaultGamesOrder = new Dictionary<string, string>
		{
			{ "NUM", "NUMBER_CAKE" },
			{ "FUN", "FUN_SHOOTING" },
			{ "ROL", "ROLLER_COASTER" },
			{ "MAG", "MAGIC_GARDEN" },
			{ "TEL", "TELEPHONE" },
			{ "CAF", "CAFE" },
			{ "MAK", "LETS_MAKE_COOKIES" },
			{ "SHO", "SHOP" },
			{ "SPA", "SPACEPORT" },
			{ "KIT", "FUN_KITCHEN" },
			{ "LIF", "LIFEGUARDS" },
			{ "ELE", "FUNNY_ELEVATOR" },
			{ "PIZ", "PIZZA" },
			{ "FAC", "FACTORY" },
			{ "TRI", "SPACE_TRIP" }
		};

		private string gamesOrder = string.Empty;
		private Dictionary<string,int> gamesOrderDictionary = new Dictionary<string, int>();
		private int index;

		public override void OnEnter ()
		{
			gamesOrderDictionary.Clear();
			index = 0;
			// The catch below swallows every failure, such as a code shorter than three letters, a
			// repeated code rejected by Add, or a missing Image. Objects not reached keep their
			// old material.
			try {
				gamesOrder = PlayerPrefs.GetString("Total/GamesOrder");
				// Each underscore closes the three letters before it, and the last three
				// characters form the final code. For example, "NUM_FUN_ROL" gives NUM 0, FUN 1
				// and ROL 2.
				for(int i = 0; i < gamesOrder.Length; i++) {
					if(gamesOrder[i] == '_') {
						gamesOrderDictionary.Add(gamesOrder.Substring(i - 3, 3), index++);
					}
				}
				gamesOrderDictionary.Add(gamesOrder.Substring(gamesOrder.Length - 3, 3), index++);

				Material material = null;
				for(int i = 0; i < gameObjects.Length; i++) {
					for(int j = 0; j < gameMaterials.Length; j++) {
						// If no material name matches, material stays null and the image is set to
						// null.
						if(getDictionaryKey(i, gamesOrderDictionary) == gameMaterials[j].Value.name) {
							material = gameMaterials[j].Value;
							break;
						}
					}
					gameObjects[i].Value.GetComponent<UnityEngine.UI.Image>().material = material;
					material = null;
				}
			} catch{
			} 
			
		}

		/// <summary>
		/// Returns the stored index, or 0 when the key is absent, which looks the same as the first
		/// position.
		/// </summary>
		private int getDictionaryValue(string key, Dictionary<string,int> localDictionary) {
			var result = 0;
			if(localDictionary.TryGetValue(key, out result)) {
				return result;
			} else {
				return result;
			}
		}

		/// <summary>
		/// With no entry for that value, FirstOrDefault yields a default pair whose Key is null,
		/// which matches no material name.
		/// </summary>
		private string getDictionaryKey(int value, Dictionary<string, int> localDictionary) {
			 return localDictionary.FirstOrDefault(x => x.Value == value).Key;
		}
		
	}
}
