/*
 * Builds a puzzle stage from a text resource. load_data picks a resource by level, resets the
 * grid, groups and images, then reads the text line by line. "#POINT", "#TYPE" and "#COUNT" each
 * open a section that runs until "#END". Grid rows place cells and fill groups; type and count
 * values are collected and applied to groups by index at "#END". After parsing, bounds are
 * computed, blocks are repositioned and the game state is reset.
 */
using System.IO;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using ESCAPE.SYSTEM;
using ESCAPE.DATA;

namespace ESCAPE.SYSTEM
{
    /// <summary>
    /// ExecuteInEditMode lets Update run in the editor, so ticking load_data_now loads level 0
    /// without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class Loader : MonoBehaviour 
    {
        //その場でロード
        public bool load_data_now = false;


        public ESCAPE.DATA.Data data;
        public Main main;

        #region read from resources //以下２つの変数を使う
        //外から読み込む場合にはわからないので、リソースにおいて読み込む
        public TextAsset text_data;
        //行単位
        public List<string> loaded_data;
        #endregion
        // Use this for initialization
        void Start() { }

        void Update() {
                // load_data also reads the flag, so it must still be true during the call and is
                // cleared only afterwards.
                if (!Application.isPlaying && load_data_now) {
                    load_data(0);
                    load_data_now = false;
                }
        }
        public string load_data(int input_level)
        {
            string foldname = "fail";

            // Branch order matters: when load_data_now is set, Main.main_static (assigned only in
            // Main.Start) is never read. Otherwise a level of 7 loads "escape_data/hako007"
            // through the three-digit format.
            if (load_data_now) {
                text_data = (TextAsset)Resources.Load("escape_data/hako000");
            } else if (Main.main_static.settings.is_load_test) {
                text_data = (TextAsset)Resources.Load("escape_data_test/hako000");
            } else { 
                text_data = (TextAsset)Resources.Load("escape_data/hako" + input_level.ToString("000"));
            }

            // The lists are reset before parsing because the cell lookups and group additions
            // below write into them.
            data.block_base_list.initialize(8, 10);
            data.block_group_list.initialize();
            main.block_image_list.initialize();
            //1行ずつ読み込み
            StringReader reader = new StringReader(text_data.text);
            // Each flag is raised by its marker line and lowered by the next "#END" line.
            bool flag_point = false;
            bool flag_type = false;
            bool flag_count = false;

            // Type and count values are gathered across every line of their section and applied
            // only at "#END", so a section may wrap over several lines.
            List<string> stack_type = new List<string>();
            List<string> stack_count = new List<string>();
            int int_column = 0;//x方向
            int int_row = 0;//y方向
            while(reader.Peek() > -1) {
                string line = reader.ReadLine();

                if (flag_point) {
                    if (line == "#END") {
                        flag_point = false;
                    } else {
                        //,で区切る
                        loaded_data = new List<string>(line.Split(','));
                        // Each line is expected to end with a comma, and the empty last field from
                        // Split is dropped. A line "0,5,101," yields three cells.
                        loaded_data.RemoveAt(loaded_data.Count - 1);

                        int_column = 0;
                        bool flag_wall_line = true;
                        foreach (string v in loaded_data) {
                            int num = 0;
                            // A field that does not parse leaves num at 0 and becomes an empty
                            // cell. Codes: 1-99 join group num-1, 100 the human, 101 wall, 200
                            // gate, 201 locked gate, 202 lock base. Other codes leave the cell as
                            // initialized.
                            int.TryParse(v, out num);
                            bool flag_is_wall = false;
                            if (num == 0) {
                                //block
                                data.block_base_list.get_block_base(int_column, int_row).initialize_image(Const.Data.Block_base_type.empty, Const.Data.Block_base_state.empty);
                            } else if (num < 100) {
                                //グループごとの位置
                                Block_base bb = data.block_base_list.get_block_base(int_column, int_row);
                                bb.initialize_image(Const.Data.Block_base_type.empty, Const.Data.Block_base_state.empty);
                                // Group indices are zero-based, so code 1 goes to group 0.
                                data.block_group_list.add_block_to_group(bb, (num - 1));
                            } else if (num == 100) {
                                //ヒト
                                Block_base bb = data.block_base_list.get_block_base(int_column, int_row);
                                bb.initialize_image(Const.Data.Block_base_type.empty, Const.Data.Block_base_state.empty);
                                data.block_group_list.human.add_block(bb);
                            } else if (num == 101) {
                                //壁
                                data.block_base_list.get_block_base(int_column, int_row).initialize_image(Const.Data.Block_base_type.wall, Const.Data.Block_base_state.non_empty);
                                flag_is_wall = true;
                            } else if (num == 200) {
                                //ゲート
                                data.block_base_list.get_block_base(int_column, int_row).initialize_image(Const.Data.Block_base_type.gate, Const.Data.Block_base_state.empty);
                            } else if (num == 201) {
                                //ゲート(鍵付き)
                                Block_base bb = data.block_base_list.get_block_base(int_column, int_row); 
                                data.block_base_list.locked_gate_list.Add(bb);
                                bb.initialize_image(Const.Data.Block_base_type.locked_gate, Const.Data.Block_base_state.gate_closed);
                            } else if (num == 202) {
                                //鍵受け取り台
                                Block_base bb = data.block_base_list.get_block_base(int_column, int_row); 
                                data.block_base_list.lock_base_list.Add(bb);
                                bb.initialize_image(Const.Data.Block_base_type.lock_base, Const.Data.Block_base_state.empty);
                            }
                            // The row counts as a wall line only if every cell in it is 101. One
                            // non-wall cell makes it false.
                            flag_wall_line = flag_wall_line & flag_is_wall;
                            int_column ++;
                        }
                        if (flag_wall_line) {
                            MonoBehaviour.print(int_row + " is wall line!");
                        } else { 
                            MonoBehaviour.print(int_row + " is non wall line!");
                        }
                        // One entry is appended per grid row, in row order.
                        data.block_base_list.is_wall_line_list.Add(flag_wall_line);
                        int_row ++;
                    }
                }
                if (flag_type) {
                    if (line == "#END") {
                        flag_type = false;
                        int int_index = 0;
                        foreach (string v in stack_type) {
                            int num = 0;
                            int.TryParse(v, out num);
                            // A type of 0 means no change, and entries past the groups created by
                            // the grid are ignored. For example, "0,3," leaves group 0 alone and
                            // sets group 1 from type 3.
                            if (num != 0 && data.block_group_list.has_block_group (int_index)) {
                                Block_group bg = data.block_group_list.get_block_group (int_index);
                                bg.set_group_type(Const.Data.int_to_block_group_type (num));
                            }
                            int_index++;
                        }
                    } else {
                        loaded_data = new List<string>(line.Split(','));
                        loaded_data.RemoveAt(loaded_data.Count - 1);
                        stack_type.AddRange(loaded_data);
                    }
                }
                if (flag_count) {
                    if (line == "#END") {
                        flag_count = false;
                        int int_index = 0;
                        foreach (string v in stack_count) {
                            int num = 0;
                            int.TryParse(v, out num);
                            // As with types, only existing groups are touched, and a count of 0
                            // keeps the group's current count.
                            if (data.block_group_list.has_block_group (int_index)) {
                                Block_group bg = data.block_group_list.get_block_group (int_index);
                                if (num != 0) {
                                    bg.initialize_count(num);
                                }
                            }
                            int_index++;
                        }
                    } else {
                        loaded_data = new List<string>(line.Split(','));
                        loaded_data.RemoveAt(loaded_data.Count - 1);
                        stack_count.AddRange(loaded_data); 
                    }
                }

                // Markers are checked after the section handling, so a marker line is never parsed
                // as data. "#POINT" also restarts the row counter.
                if (line == "#POINT") {
                    flag_point = true;
                    int_row = 0;
                } else if (line == "#TYPE") {
                    flag_type = true;
                } else if (line == "#COUNT") {
                    flag_count = true;
                }
            }

            // Bounds and positions are computed only after every cell is placed, and the game
            // state is reset last so it starts from the finished stage.
            data.block_base_list.calculate_bound();
            data.block_base_list.reposition();

            main.game_state_manager.reset();

            // The returned string keeps its initial value "fail" on every path.
            return foldname;
        }
    }
}
