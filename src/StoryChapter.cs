/*
 * Loads a dialogue script from an XML text asset in Resources and hands it out line by line. Load
 * collects the text of every actor and line element into two parallel lists. It succeeds only if
 * the asset exists and both lists are the same length. GetNextDialogue then returns actor and line
 * pairs in order, using a counter. Load must run before the other methods, because it creates the
 * lists.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class StoryChapter
{
	ArrayList actors;
	ArrayList lines;
	int cnt;
	
	public StoryChapter(){
	}
	
	public bool Load(string filename)
	{
		actors = new ArrayList();
		lines = new ArrayList();
		cnt = 0;
		string n = "";
		string line = "";
		
		TextAsset b = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		if (b != null)
		{
			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(b.text));            
			// Turns off resolving of external resources, such as DTDs, that the XML refers to.
			reader.XmlResolver = null;
            bool readNodes = true;
			while (reader.Read()&&readNodes)
			{
				switch (reader.NodeType) {
				case XmlNodeType.Text://text only consider for the line
					line = reader.Value;
					// n holds the name of the most recent element, so each text node is filed
					// under the element it follows.
					if(n=="actor"){
						actors.Add(line);
					}else if(n=="line"){
						lines.Add(line);
					}
					break;
				case XmlNodeType.Element://node names
					n = reader.Name;
					switch(n)
					{
					case "script":
						Debug.Log("found script");
						break;
					case "dialogue":
						break;
					case "actor":
						break;
					case "line":
						break;
					default:
						break;
					}
					break;
				case XmlNodeType.EndElement://end stuff
					// Reading stops once the closing script element is reached.
					if(reader.Name=="script")
						readNodes = false;
					break;
				default:
					break;
                }
            }
		}else{
			Debug.LogError("cannot load "+filename);
			return false;
		}
		
		Debug.Log("actors #"+actors.Count+" lines #"+lines.Count);
		if(actors.Count!=lines.Count)
			return false;
		
		return true;
	}
	
	public int NumberOfActors()
    {
       return actors.Count;
    }

    public int NumberOfLines()
    {
        return lines.Count;
    }

    public ArrayList GetActors()
    {
        return actors;
    }

    public ArrayList GetNextDialogue()
    {
        ArrayList instance = new ArrayList();
        // Returns a two-item list of actor and line, or null once every pair has been handed out.
        // Load resets the counter.
        if (cnt < actors.Count)
        {
            instance.Add(actors[cnt]);
            instance.Add(lines[cnt]);
            cnt++;
            return instance;
        }
        return null;
    }
	
	public void ClearChapter(){
		actors.Clear();
		lines.Clear();
	}
}
