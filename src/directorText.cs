/*
 * Table row types for a scene director, most keyed by an auto-incremented id through
 * SQLite4Unity3d attributes: dialog lines, background, shade and CG images, movies, particles,
 * sound, camera moves, shake, and one table per character named seni, mori, liya and ciny. Image,
 * camera and character tables store start and end values for position, scale, alpha, size or layer
 * together with a velo value. The four character tables share one column layout. Each converts a
 * row into the unkeyed directorL2D, stamping a fixed name so a caller can handle all four
 * characters through one type.
 */
using System;
using SQLite4Unity3d;

/// <summary>
/// One dialog line with a name and its text.
/// </summary>
public class directorText{

	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	/// <value>The name.</value>
	public string name{ get; set; }
	/// <value>The dialog.</value>
	public string dialog { get; set; }

	public override string ToString ()
	{
		return string.Format ("[AVGDirector: id={0}, name={1},  dialog={2}]", id, name,  dialog);
	}
	/// <summary>
	/// Builds one display line for a text log. Both name and dialog must be non-null, since both
	/// are dereferenced.
	/// </summary>
	public string SelNameAndDialogToString()
	{
		// Newlines are removed, not replaced by spaces, and the result is written back to the
		// dialog property, so the object itself changes: "Hi\nthere" becomes "Hithere" for good.
		dialog = dialog.Replace ("\n", string.Empty);
		// An empty name yields only the text plus a newline.
		if (name.CompareTo (string.Empty) == 0) {
			return string.Format ("{0}\n",  dialog);
		} else {
			// A named line wraps the name in angle brackets inside a rich-text colour tag, then
			// four spaces and the text: name "A", dialog "Hi" gives "<color=#A84A02FF>< A
			// ></color>    Hi\n".
			return string.Format ("<color=#A84A02FF>< {0} ></color>    {1}\n", name, dialog);
		}

	}
}
/// <summary>
/// BackGround
/// </summary>
public class directorBackGround{
	/// <summary>
	/// Image layer with start and end position and scale pairs and a velo value; directorEffCG has
	/// the same columns.
	/// </summary>
	[PrimaryKey,AutoIncrement]
	/// <value>The id in director.</value>
	public int  id{ get; set; }
	/// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
	public bool isEnable{ get; set; }
	/// <value>The image.</value>
	public string image{ get; set; }
	/// <value>The start position x.</value>
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	/// <value>The velo.</value>
	public float velo{ get; set; }
}

public class directorEffBGShade{

	[PrimaryKey,AutoIncrement]
	/// <value>The id in director.</value>
	public int  id{ get; set; }
	/// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
	public bool isEnable{ get; set; }
	/// <value>The image.</value>
	public string image{ get; set; }
	/// <value>The start position x.</value>
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }

	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	/// <summary>
	/// Alpha range; these two columns are the only ones added to the background layout.
	/// </summary>
	public float startAlphaValue{ set; get; }
	public float endAlphaValue{ set; get; }

	/// <value>The velo.</value>
	public float velo{ get; set; }
}

/// <summary>
/// Only an image and an alpha range; this layer has no position or scale columns.
/// </summary>
public class directorEffFGShade{
	[PrimaryKey,AutoIncrement]
	/// <value>The id in director.</value>
	public int  id{ get; set; }
	/// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
	public bool isEnable{ get; set; }
	/// <value>The image.</value>
	public string image{ get; set; }
	public float startAlphaValue{ set; get; }
	public float endAlphaValue{ set; get; }
	/// <value>The velo.</value>
	public float velo{ get; set; }
}

/// <summary>
/// Same column set as directorBackGround.
/// </summary>
public class directorEffCG{
	[PrimaryKey,AutoIncrement]
	/// <value>The id in director.</value>
	public int  id{ get; set; }
	/// <value><c>true</c> if is enable; otherwise, <c>false</c>.</value>
	public bool isEnable{ get; set; }
	/// <value>The image.</value>
	public string image{ get; set; }
	/// <value>The start position x.</value>
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	/// <value>The velo.</value>
	public float velo{ get; set; }
}

/// <summary>
/// Movie row: a clip name with loop and audio flags; directorFullScreenMov has the same columns.
/// </summary>
public class directorEffMov{
	[AutoIncrement,PrimaryKey]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public string mov{ get; set; }
	public bool loopEn{ get; set; }
	public bool audioEn{ get; set; }
}

public class directorFullScreenMov{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public string mov{ get; set; }
	public bool loopEn{ get; set; }
	public bool audioEn{ get; set; }
}

/// <summary>
/// Holds only a particle type name besides the id and enable flag.
/// </summary>
public class directorEffParticle{
	[AutoIncrement,PrimaryKey]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public string particleType{ get; set; }

}

/// <summary>
/// Sound row: a clip name and a loop flag; directorSEEff has the same columns.
/// </summary>
public class directorSEBGM{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public string clip{ get; set; }
	public bool loopEn{ get; set; }
}

public class directorSEEff{
	[AutoIncrement,PrimaryKey]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public string clip{ get; set; }
	public bool loopEn{ get; set; }
}

/// <summary>
/// Camera move between two positions and two sizes, with a velo value.
/// </summary>
public class directorCamera{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	/// <summary>
	/// Orthographic sizes at the start and the end of the zoom.
	/// </summary>
	public float startSize{ get; set; }
	public float endSize{ get; set; }
	public float velo{ get; set; }
}

public class directorShake{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isEnable{ get; set; }
	/// <summary>
	/// Shake parameters: duration, amplitude and decFactor, stored as given.
	/// </summary>
	public float durationSet{ get; set; }
	public float amplitudeSet{ get; set; }
	public float decFactor{ get; set; }
}

/// <summary>
/// Character row; it uses isVisible where the other tables use isEnable, and adds start and end
/// layer values and the mtn, exp and suit strings.
/// </summary>
public class directorL2Dseni{
	[AutoIncrement,PrimaryKey]
	public int id{ get; set; }
	public bool isVisible{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	public float startLayer{ get; set; }
	public float endLayer{ get; set; }
	public float velo{ get; set; }
	public string mtn{ get; set; }
	public string exp{ get; set; }
	public string suit{ get; set; }



	/// <summary>
	/// Copies every column into a new directorL2D field by field and sets name to "seni". A column
	/// added to any of the four character tables must also be added here, in the three sibling
	/// converters and in directorL2D, or it is dropped without notice.
	/// </summary>
	public directorL2D TodirectorL2D (){
		directorL2D dl2d = new directorL2D ();
		dl2d.name = "seni";
		dl2d.id = this.id;
		dl2d.isVisible = this.isVisible;
		dl2d.startPosX = this.startPosX;
		dl2d.startPosY = this.startPosY;
		dl2d.endPosX = this.endPosX;
		dl2d.endPosY = this.endPosY;
		dl2d.startScaleX = this.startScaleX;
		dl2d.startScaleY = this.startScaleY;
		dl2d.endScaleX = this.endScaleX;
		dl2d.endScaleY = this.endScaleY;
		dl2d.startLayer = this.startLayer;
		dl2d.endLayer = this.endLayer;
		dl2d.velo = this.velo;
		dl2d.mtn = this.mtn;
		dl2d.exp = this.exp;
		dl2d.suit = this.suit;
		return dl2d;
	}
}

/// <summary>
/// Same layout as directorL2Dseni; its converter stamps "mori".
/// </summary>
public class directorL2Dmori{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isVisible{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	public float startLayer{ get; set; }
	public float endLayer{ get; set; }
	public float velo{ get; set; }
	public string mtn{ get; set; }
	public string exp{ get; set; }
	public string suit{ get; set; }



	public directorL2D TodirectorL2D(){
		directorL2D dl2d = new directorL2D ();
		dl2d.name = "mori";
		dl2d.id = this.id;
		dl2d.isVisible = this.isVisible;
		dl2d.startPosX = this.startPosX;
		dl2d.startPosY = this.startPosY;
		dl2d.endPosX = this.endPosX;
		dl2d.endPosY = this.endPosY;
		dl2d.startScaleX = this.startScaleX;
		dl2d.startScaleY = this.startScaleY;
		dl2d.endScaleX = this.endScaleX;
		dl2d.endScaleY = this.endScaleY;
		dl2d.startLayer = this.startLayer;
		dl2d.endLayer = this.endLayer;
		dl2d.velo = this.velo;
		dl2d.mtn = this.mtn;
		dl2d.exp = this.exp;
		dl2d.suit = this.suit;
		return dl2d;
	}
}

/// <summary>
/// Same layout as directorL2Dseni; its converter stamps "liya".
/// </summary>
public class directorL2Dliya{
	[PrimaryKey,AutoIncrement]
	public int id{ get; set; }
	public bool isVisible{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	public float startLayer{ get; set; }
	public float endLayer{ get; set; }
	public float velo{ get; set; }
	public string mtn{ get; set; }
	public string exp{ get; set; }
	public string suit{ get; set; }


	public directorL2D TodirectorL2D(){
		directorL2D dl2d = new directorL2D ();
		dl2d.name = "liya";
		dl2d.id = this.id;
		dl2d.isVisible = this.isVisible;
		dl2d.startPosX = this.startPosX;
		dl2d.startPosY = this.startPosY;
		dl2d.endPosX = this.endPosX;
		dl2d.endPosY = this.endPosY;
		dl2d.startScaleX = this.startScaleX;
		dl2d.startScaleY = this.startScaleY;
		dl2d.endScaleX = this.endScaleX;
		dl2d.endScaleY = this.endScaleY;
		dl2d.startLayer = this.startLayer;
		dl2d.endLayer = this.endLayer;
		dl2d.velo = this.velo;
		dl2d.mtn = this.mtn;
		dl2d.exp = this.exp;
		dl2d.suit = this.suit;
		return dl2d;
	}
}

/// <summary>
/// Same layout as directorL2Dseni; its converter stamps "ciny".
/// </summary>
public class directorL2Dciny{
	[AutoIncrement,PrimaryKey]
	public int id{ get; set; }
	public bool isVisible{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	public float startLayer{ get; set; }
	public float endLayer{ get; set; }
	public float velo{ get; set; }
	public string mtn{ get; set; }
	public string exp{ get; set; }
	public string suit{ get; set; }


	public directorL2D TodirectorL2D(){
		directorL2D dl2d = new directorL2D ();
		dl2d.name = "ciny";
		dl2d.id = this.id;
		dl2d.isVisible = this.isVisible;
		dl2d.startPosX = this.startPosX;
		dl2d.startPosY = this.startPosY;
		dl2d.endPosX = this.endPosX;
		dl2d.endPosY = this.endPosY;
		dl2d.startScaleX = this.startScaleX;
		dl2d.startScaleY = this.startScaleY;
		dl2d.endScaleX = this.endScaleX;
		dl2d.endScaleY = this.endScaleY;
		dl2d.startLayer = this.startLayer;
		dl2d.endLayer = this.endLayer;
		dl2d.velo = this.velo;
		dl2d.mtn = this.mtn;
		dl2d.exp = this.exp;
		dl2d.suit = this.suit;
		return dl2d;
	}
}

/// <summary>
/// Common shape built by the four converters. It has no key attributes, and id keeps the source
/// table's id, so rows for different characters can share an id; only name tells them apart.
/// </summary>
public class directorL2D{
	public int id{ get; set; }
	public string name { get; set; }
	public bool isVisible{ get; set; }
	public float startPosX{ get; set; }
	public float startPosY{ get; set; }
	public float endPosX{ get; set; }
	public float endPosY{ get; set; }
	public float startScaleX{ get; set; }
	public float startScaleY{ get; set; }
	public float endScaleX{ get; set; }
	public float endScaleY{ get; set; }
	public float startLayer{ get; set; }
	public float endLayer{ get; set; }
	public float velo{ get; set; }
	public string mtn{ get; set; }
	public string exp{ get; set; }
	public string suit{ get; set; }
}
