/*
 * Builds a puzzle from a text resource read line by line, where marker lines switch the parser
 * into modes. #POINT and #LINE blocks run until #END and spawn point and line objects under their
 * parents. The single line after #ANSER gives the answer path, and the line after #QUEST gives its
 * flags. Later sections index arrays filled by earlier ones, so points must precede lines and
 * answers must precede quests.
 */
using UnityEngine;
using System.IO;

public class hitofude_data_loader : MonoBehaviour {

	public hitofude_data_controller hitofude_data;
	public TextAsset data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public string load_data(int input_level) {

		string result = "fail";

		if (hitofude_data.settings.is_load_test) {
			data = Resources.Load("hitofude_data/001") as TextAsset;
		} else {
			// The level is zero-padded to three digits, so level 5 loads hitofude_data/005.
			data = Resources.Load("hitofude_data/" + input_level.ToString("000")) as TextAsset;
		}

		StringReader reader = new StringReader(data.text);

		bool point_read_mode = false;
		bool line_read_mode = false;
		bool answer_read_mode = false;
		bool quest_read_mode = false;
		string tmp = string.Empty;

		// Bounds start inverted so the first point sets them, which assumes coordinates lie
		// between 0 and 10000.
		float min_x = 10000;
		float max_x = 0;
		float min_y = 10000;
		float max_y = 0;

		// Each mode block runs before its own marker test, so a marker line is not collected by
		// its own mode; collection starts on the next line.
		while (reader.Peek() > -1) {
			string line = reader.ReadLine();
			if (point_read_mode) {
				if (line == "#END") {
					point_read_mode = false;
					// Each row was appended with a leading colon, so element 0 is empty and
					// skipped; for example, rows 3,4 and 5,6 give :3,4:5,6 and two points.
					string[] splits = tmp.Split(':');
					hitofude_data.points = new hitofude_point_controller[splits.Length-1];
					int po_no = 0;
					foreach (string po in splits) {
						if (po_no != 0) {
							string[] splits2 = po.Split(',');
							GameObject ob = (GameObject)Instantiate(hitofude_data.point_prefab);
							ob.transform.parent = hitofude_data.points_parent.transform;
							ob.transform.localPosition = new Vector3(0, 0, 0);
							ob.transform.localScale = new Vector3(1, 1, 1);
							hitofude_data.points[po_no-1] = ob.GetComponent<hitofude_point_parent_controller>().point;
							hitofude_data.points[po_no-1].initialize(hitofude_data, po_no-1, int.Parse(splits2[0]), int.Parse(splits2[1]), hitofude_point_controller.point_state.normal);

							if (hitofude_data.points[po_no-1].x < min_x) {
								min_x = hitofude_data.points[po_no-1].x;
							}
							if (hitofude_data.points[po_no-1].x > max_x) {
								max_x = hitofude_data.points[po_no-1].x;
							}
							if (hitofude_data.points[po_no-1].y < min_y) {
								min_y = hitofude_data.points[po_no-1].y;
							}
							if (hitofude_data.points[po_no-1].y > max_y) {
								max_y = hitofude_data.points[po_no-1].y;
							}
						}
						po_no ++;
					}
					// Positions are set only after every point is read, because set_position
					// scales against the bounds of the whole set.
					foreach (hitofude_point_controller point in hitofude_data.points) {
						point.set_position(min_x, max_x, min_y, max_y);
					}
				} else {
					tmp += (":" + line);
				}
			}
			if (line == "#POINT") {
				tmp = string.Empty;
				point_read_mode = true;
			}

			if (line_read_mode) {
				if (line == "#END") {
					line_read_mode = false;
					string[] splits = tmp.Split(':');
					// Rows are from,to,type, with from and to indexing the points array built in
					// #POINT.
					hitofude_data.lines = new hitofude_line_controller[splits.Length-1];
					int po_no = 0;
					foreach (string li in splits) {
						if (po_no != 0) {
							string[] splits2 = li.Split(',');
							GameObject ob = (GameObject)Instantiate(hitofude_data.line_prefab);
							ob.transform.parent = hitofude_data.lines_parent.transform;
							ob.transform.localPosition = new Vector3(0, 0, 0);
							ob.transform.localScale = new Vector3(1, 1, 1);
							hitofude_data.lines[po_no-1] = ob.GetComponent<hitofude_line_parent_controller>().line;
							// Type 1 gives available with arrow 1, type 2 gives unavailable with
							// arrow 2, and type 3 gives available with arrow 2; any other type
							// gives unavailable with arrow 1.
							bool is_available = false;
							int linetype = int.Parse(splits2[2]);
							int arrowtype = 1;
							if (linetype == 1) {
								is_available = true;
                            } else if (linetype == 2) {
								arrowtype = 2;
                            } else if (linetype == 3) {
								is_available = true;
								arrowtype = 2;
							}

							hitofude_data.lines[po_no-1].initialize(
								hitofude_data,
								hitofude_data.points[int.Parse(splits2[0])],
								hitofude_data.points[int.Parse(splits2[1])],
								is_available,
								arrowtype
							);
						}
						po_no ++;
					}
				} else {
					tmp += (":" + line);
				}
			}
			if (line == "#LINE") {
				tmp = string.Empty;
				line_read_mode = true;
			}

			if (answer_read_mode) {
				answer_read_mode = false;
				string[] splits = line.Split(',');
				int a_no = 0;
				int prev = -1;
				// The row needs a trailing comma: 0,2,1, splits into four parts, giving three
				// answer points and two answer lines, with the empty last part failing TryParse.
				hitofude_data.answer = new int[splits.Length-1];
				hitofude_data.answer_lines = new hitofude_line_controller[splits.Length-2];

				foreach (string a in splits) {
					int num;
					if (int.TryParse(a, out num)) {
						hitofude_data.answer[a_no] = num;
						if (prev > -1) {
							// The previous point returns its line leading to num, tagged with step
							// a_no.
							hitofude_data.answer_lines[a_no - 1] = hitofude_data.points[prev].set_line_answer_no(num, a_no);
						}
						prev = num;
					}
					a_no ++;
				}
			}
			if (line == "#ANSER") {
				tmp = string.Empty;
				answer_read_mode = true;
			}

			if (quest_read_mode) {
				quest_read_mode = false;
				string[] splits = line.Split(',');
				int a_no = 0;
				// Uses the same trailing-empty layout, with one flag per answer entry where 1
				// means true.
				hitofude_data.quest = new bool[splits.Length-1];

				foreach (string a in splits) {
					int num;
					if (int.TryParse(a, out num)) {
						bool quest_bool = false;
						if (num == 1) quest_bool = true;
						hitofude_data.quest[a_no] = quest_bool;
						// The last answer entry has no outgoing line, so its flag is stored only
						// in quest.
						if (a_no < hitofude_data.answer.Length - 1) {
							hitofude_data.answer_lines[a_no].set_quest(quest_bool);
						}
					}
					a_no ++;
				}
			}
			if (line == "#QUEST") {
				tmp = string.Empty;
				quest_read_mode = true;
			}
		}

		// After all sections are read, point availability and each line's display are refreshed
		// from the loaded state.
		hitofude_data.refresh_point_availability ();
		foreach (hitofude_line_controller line in hitofude_data.lines) {
			line.refresh_line();
		}

		return result;
	}
}
