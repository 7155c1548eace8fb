/*
 * Writes a save file when the application quits: it builds an XML document with a player root,
 * adds the name fields, gender, age, health, nationality and happiness as child elements, then an
 * illnesses element holding one illness entry per current illness, and saves it under the app's
 * persistent data folder. Every value comes from You.instance, which must exist at quit time.
 */
using UnityEngine;
using System.Xml;

public class SaveManager : MonoBehaviour
{
    public void OnApplicationQuit()
    {
        Save();
    }
	
	void Save()
	{
		XmlDocument doc  = new XmlDocument();
		XmlNode docNode  = doc.CreateElement("player");
		doc.AppendChild(docNode);
		
		XmlNode first_name = doc.CreateElement("firstName");
		XmlNode surname = doc.CreateElement("surname");
		XmlNode full_name = doc.CreateElement("fullName");
		XmlNode gender = doc.CreateElement("gender");
		XmlNode age = doc.CreateElement("age");
		XmlNode health = doc.CreateElement("health");
		XmlNode nationality = doc.CreateElement("nationality");
		XmlNode happiness = doc.CreateElement("happiness");
		
		first_name.InnerText = You.instance.firstName;
		surname.InnerText = You.instance.surname;
		full_name.InnerText = You.instance.fullName;
		gender.InnerText = You.instance.gender;
		age.InnerText = You.instance.age.ToString();
		health.InnerText = You.instance.health.ToString();
		nationality.InnerText = You.instance.nationality;
		happiness.InnerText = You.instance.happiness.ToString();
		
		docNode.AppendChild(first_name);
		docNode.AppendChild(surname);
		docNode.AppendChild(full_name);
		docNode.AppendChild(gender);
		docNode.AppendChild(age);
		docNode.AppendChild(health);
		docNode.AppendChild(nationality);
		docNode.AppendChild(happiness);
		
		// The illnesses element is written only when there is at least one illness, so an empty
		// list leaves it out of the file entirely.
		if (You.instance.illnesses.Count > 0)
		{
			XmlNode illnesses = doc.CreateElement("illnesses");
			docNode.AppendChild(illnesses);

			foreach (IllnessHandler.Illness illness in You.instance.illnesses)
			{
				XmlNode illness_obj = doc.CreateElement("illness");
				XmlNode illnessName = doc.CreateElement("name");
				XmlNode ageContracted = doc.CreateElement("ageContracted");
				XmlNode minDuration = doc.CreateElement("minDuration");
				XmlNode maxDuration = doc.CreateElement("maxDuration");
				XmlNode endAge = doc.CreateElement("endAge");
				
				illnessName.InnerText = illness.name;
				ageContracted.InnerText = illness.ageContracted.ToString();
				minDuration.InnerText = illness.minDuration.ToString();
				maxDuration.InnerText = illness.maxDuration.ToString();
				endAge.InnerText = illness.endAge.ToString();
				
				illness_obj.AppendChild(illnessName);
				illness_obj.AppendChild(ageContracted);
				illness_obj.AppendChild(minDuration);
				illness_obj.AppendChild(maxDuration);
				illness_obj.AppendChild(endAge);
				illnesses.AppendChild(illness_obj);
			}
		}
		
		// The file is named fullName plus .xml, so two players with the same full name write to
		// the same path and the later save replaces the earlier file.
		doc.Save(Application.persistentDataPath + "/" + You.instance.fullName + ".xml");
	}
}
