/*
 * Holds the People content as static tables: nine locations, each with an ID, a shown name and a
 * file-style name; the location name for each of ten person IDs; ten person rows; the question
 * kinds with their numbers, prompt texts and person lists; and voice file names keyed by person ID
 * and kind number. C# runs static field initializers in the order they are written, so a table may
 * only read the tables above it.
 */
using System.Collections.Generic;

/// <summary>
/// The People content. The lists are built in this order because a KeyNounData reads the two
/// location lists and a QuestionTypeData reads the nouns.
/// </summary>
public class DataMapping
{
	/// <summary>
	/// The shown name, such as "fire station", is the form LocationCatagoryMapping uses; the third
	/// value swaps the spaces for underscores.
	/// </summary>
	public static List<ImageLocationData> ImageLocationMapping = new List<ImageLocationData>
	{
		new ImageLocationData( "L01", "hospital", "hospital" ),
		new ImageLocationData( "L02", "fire station", "fire_station" ),
		new ImageLocationData( "L03", "police station", "police_station" ),
		new ImageLocationData( "L04", "restaurant", "restaurant" ),
		new ImageLocationData( "L05", "farm", "farm" ),
		new ImageLocationData( "L06", "school", "school" ),
		new ImageLocationData( "L07", "airport", "airport" ),
		new ImageLocationData( "L08", "post office", "post_office" ),
		new ImageLocationData( "L09", "bus station", "bus_station" ),
	};

	/// <summary>
	/// Ten person IDs map onto nine locations: P01 and P02 both give "hospital", so that name
	/// belongs to two IDs.
	/// </summary>
	public static List<LocationCatagory> LocationCatagoryMapping = new List<LocationCatagory>
	{
		new LocationCatagory( "P01", "hospital" ),
		new LocationCatagory( "P02", "hospital" ),
		new LocationCatagory( "P03", "fire station" ),
		new LocationCatagory( "P04", "police station" ),
		new LocationCatagory( "P05", "restaurant" ),
		new LocationCatagory( "P06", "farm" ),
		new LocationCatagory( "P07", "school" ),
		new LocationCatagory( "P08", "airport" ),
		new LocationCatagory( "P09", "post office" ),
		new LocationCatagory( "P10", "bus station" ),
	};

	/// <summary>
	/// The IDs match LocationCatagoryMapping one for one. The fifth value writes the singular with
	/// underscores, the form the voice names below use, as in police_officer and
	/// point_to_a_police_officer.
	/// </summary>
	public static List<KeyNounData> KeyNounnMapping = new List<KeyNounData>
	{
		new PeopleKeyNounData( "P01", "a", "doctor", "doctors", "doctor", "white", "", "stethoscope" ),
		new PeopleKeyNounData( "P02", "a", "nurse", "nurses", "nurse", "pink", "", "thermometer" ),
		new PeopleKeyNounData( "P03", "a", "firefighter", "firefighters", "firefighter", "red", "", "hose" ),
		new PeopleKeyNounData( "P04", "a", "police officer", "police officers", "police_officer", "blue", "", "whistle" ),
		new PeopleKeyNounData( "P05", "a", "chef", "chefs", "chef", "white", "", "pan" ),
		new PeopleKeyNounData( "P06", "a", "farmer", "farmers", "farmer", "green", "", "tractor" ),
		new PeopleKeyNounData( "P07", "a", "teacher", "teachers", "teacher", "purple", "", "chalk" ),
		new PeopleKeyNounData( "P08", "a", "pilot", "pilots", "pilot", "black", "", "airplane" ),
		new PeopleKeyNounData( "P09", "a", "mail carrier", "mail carriers", "mail_carrier", "blue", "", "mailbag" ),
		new PeopleKeyNounData( "P10", "a", "bus driver", "bus drivers", "bus_driver", "yellow", "", "bus" ),
	};

	/// <summary>
	/// Every question kind below is given this same list of all ten IDs.
	/// </summary>
	private static List<string> allPeople = new List<string> { "P01", "P02", "P03", "P04", "P05", "P06", "P07", "P08", "P09", "P10" };

	/// <summary>
	/// The kind numbers are 1, 2, 3, 4, 6 and 8. KeyImage's number 1 is the suffix of every key in
	/// QuestionVoiceDataMapping, which has one entry per person for that kind only.
	/// </summary>
	public static Dictionary<QuestionType, QuestionTypeData> QuestionTypeDataMapping = new Dictionary<QuestionType, QuestionTypeData>
	{
		{ QuestionType.KeyImage, new QuestionTypeData( 1, "Point to $V.", allPeople ) },
		{ QuestionType.Color, new QuestionTypeData( 2, "What color does $V wear?", allPeople ) },
		{ QuestionType.AskWhere, new QuestionTypeData( 3, "Where does $V work?", allPeople ) },
		{ QuestionType.RandomImageQty, new QuestionTypeData( 4, "How many $V are there?", allPeople ) },
		{ QuestionType.AskLocationContent, new QuestionTypeData( 6, "Who works in the $V?", allPeople ) },
		{ QuestionType.ImagetoImage, new QuestionTypeData( 8, "Who uses the $V?", allPeople ) },
	};

	/// <summary>
	/// "CatagoryID_type" to the voice file in Version/People/QuestionSound.
	/// </summary>
	public static Dictionary<string, string> QuestionVoiceDataMapping = new Dictionary<string, string>
	{
		{ "P01_1", "point_to_a_doctor" },
		{ "P02_1", "point_to_a_nurse" },
		{ "P03_1", "point_to_a_firefighter" },
		{ "P04_1", "point_to_a_police_officer" },
		{ "P05_1", "point_to_a_chef" },
		{ "P06_1", "point_to_a_farmer" },
		{ "P07_1", "point_to_a_teacher" },
		{ "P08_1", "point_to_a_pilot" },
		{ "P09_1", "point_to_a_mail_carrier" },
		{ "P10_1", "point_to_a_bus_driver" },
	};
}
