/*
 * Tracks every "obj"-tagged body inside its trigger and saves or restores a table layout through
 * them. GetText writes one line per tracked object. LoadText turns such text, from PlayerPrefs
 * "play" or from StartText, into Game_08_LoadObj records. SpObj instantiates the matching prefab
 * from ObjSpecies at each record's world position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
public class Game_08_AllObj : MonoBehaviour
{
    public List<GameObject> Objs = new List<GameObject>();
    public GameObject[] ObjSpecies;
    [TextArea]
    public string StartText;

    void OnTriggerEnter( Collider other )
    {
        if ( other.tag == "obj" )
        {
            // Objects are unparented as they enter, so their world transform is what gets saved
            // and later restored.
            other.transform.parent = null;
            Objs.Add( other.gameObject );
        }
    }
    void OnTriggerExit( Collider other )
    {
        if ( other.tag == "obj" )
        {
            Objs.Remove( other.gameObject );
        }
    }
    [ContextMenu( "Sp" )]
    public void SpObj()
    {
        SpObj( LoadText() );
    }
    public void SpObj( string Text )
    {
        SpObj( LoadText( Text ) );
    }
    public void SpObj( Game_08_LoadObj[] Date )
    {
        for ( int i = 0; i < Date.Length; i++ )
        {
            GameObject obj;
            // Names are matched with Unity's "(Clone)" suffix for instantiated copies. ObjSpecies
            // must be ordered coin, star, ticket.
            if ( Date[i].Name == "Coin(Clone)" )
                obj = GameObject.Instantiate( ObjSpecies[0] );
            else if ( Date[i].Name == "Star(Clone)" )
                obj = GameObject.Instantiate( ObjSpecies[1] );
            else if ( Date[i].Name == "Ticket(Clone)" )
                obj = GameObject.Instantiate( ObjSpecies[2] );
            else
                return;
            obj.transform.position = Date[i].Position;
            obj.transform.rotation = Date[i].Rotation;
        }
    }
    public string GetText()
    {
        string Text = string.Empty;
        for ( int i = 0; i < Objs.Count; i++ )
        {
            //製作格式為    Name_Pos_Rot
            GameObject g = Objs[i];
            // Line format is name_position_rotation; values keep Unity's "(x, y, z)" text form, with
            // every digit that a float holds.
            Text += g.name;
            Text += "_" + g.transform.position.ToString( "R" );
            Text += "_" + g.transform.rotation.ToString( "R" );
            Text += "\n";
        }
        return Text;
    }
    [ContextMenu( "load" )]
    public Game_08_LoadObj[] LoadText()
    {
        return LoadText( PlayerPrefs.GetString( "play" ) );
    }
    public Game_08_LoadObj[] LoadText( string Text )
    {
        //用換行符號拆
        string[] Lines = Text.Split( "\n"[0] );
        // The text ends with "\n", so the last split piece is empty and is dropped. Example:
        // "a\nb\n" splits into three pieces and gives two records. An empty string gives none.
        Game_08_LoadObj[] Date = new Game_08_LoadObj[Lines.Length - 1];
        for ( int i = 0; i < Date.Length; i++ )
        {
            // Fields are split on '_', so an object name containing '_' would shift the position
            // and rotation fields.
            string[] info = Lines[i].Split( '_' );
            Date[i] = new Game_08_LoadObj();
            Date[i].Name = info[0];
            Date[i].Position = Game_08_LoadObj.LoadV3( info[1] );
            Date[i].Rotation = Game_08_LoadObj.LoadQua( info[2] );
        }
        return Date;
    }
    [ContextMenu( "test" )]
    public void Test()
    {
        print( GetText() );
    }
}
public class Game_08_LoadObj
{
    public string Name;
    public Vector3 Position;
    public Quaternion Rotation;
    public static Vector3 LoadV3( string Text )
    {
        // Reads the "(x, y, z)" text written by Vector3.ToString, with a dot before the decimals
        // whatever the device's locale.
        Text = Text.Replace( "(", string.Empty );
        Text = Text.Replace( ")", string.Empty );
        string[] sd = Text.Split( ',' );
        Vector3 v3 = new Vector3( float.Parse( sd[0], CultureInfo.InvariantCulture ), float.Parse( sd[1], CultureInfo.InvariantCulture ), float.Parse( sd[2], CultureInfo.InvariantCulture ) );
        return v3;
    }
    public static Quaternion LoadQua( string Text )
    {
        // This reads the four "(x, y, z, w)" components written by Quaternion.ToString, using the
        // same invariant-culture parsing as LoadV3.
        Text = Text.Replace( "(", string.Empty );
        Text = Text.Replace( ")", string.Empty );
        string[] sd = Text.Split( ',' );
        Quaternion qua = new Quaternion( float.Parse( sd[0], CultureInfo.InvariantCulture ), float.Parse( sd[1], CultureInfo.InvariantCulture ), float.Parse( sd[2], CultureInfo.InvariantCulture ), float.Parse( sd[3], CultureInfo.InvariantCulture ) );
        return qua;
    }
}
