/*
 * When this component wakes, loads the "strings" XML from Resources and fills the static text
 * table, using each string element's fila and columna attributes as the position.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class SeleccionaIdiomasNuevo : MonoBehaviour
{
	private void Awake()
	{
		this.ActualizaIdioma();
	}

	public void ActualizaIdioma()
	{
		XmlDocument xmlDocument = new XmlDocument();
		TextAsset textAsset = Resources.Load("strings") as TextAsset;
		xmlDocument.Load(new StringReader(textAsset.text));
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes("//resources");

		foreach (XmlNode xmlNode in xmlNodeList)
		{
			foreach (XmlNode texto in xmlNode.SelectNodes("string"))
			{
				// Both attributes must parse as integers within 0–99 and 0–999 respectively; a
				// repeated pair overwrites the earlier text.
				gameText2[int.Parse(texto.Attributes["fila"].Value), int.Parse(texto.Attributes["columna"].Value)] = texto.InnerText;
			}
		}
	}

	public static string[,] gameText2 = new string[100, 1000];
}
