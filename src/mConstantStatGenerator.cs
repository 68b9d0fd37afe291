using UnityEngine;
using UnityEngine.UI;

// Handles ALL generic/basic stat generation (manages randomization) - used for starting players and quick play versus teams
public class mConstantStatGenerator
{
    /// <summary>
    /// This total is not read by any of the generators shown here; each rarity branch sets its own
    /// totals.
    /// </summary>
    private static int _TOTAL_POINT_ALLOCATION = 500;   // 500

    // This method creates a completely random player with very basic stats, no logic or hierarchy
    public static mPlayerData GenerateRandomPlayer(mFormationManager.Position_Names _pos, int _Rarity)
    {
        // Create basic data to return
        mPlayerData _data = new mPlayerData();
       
        // Generate Name
        _data._Name = mRandomNameGenerator.instance.GetName();

        // Set display name to same name
        _data._Display_Name = _data._Name;

        // Roll stats depending on the position group
        if (_pos == mFormationManager.Position_Names.Attacker_1 || _pos == mFormationManager.Position_Names.Attacker_2 || _pos == mFormationManager.Position_Names.Attacker_3)
        {
           // Only the three attacker, three midfielder and three defender slots and Goalie are
           // matched, so any other position gets no stat roll.
           mConstants.RollPlayerStatsAttacker(_data, _Rarity);
        }
        else if (_pos == mFormationManager.Position_Names.Midfielder_1 || _pos == mFormationManager.Position_Names.Midfielder_2 || _pos == mFormationManager.Position_Names.Midfielder_3)
        {
            mConstants.RollPlayerStatsMiddie(_data, _Rarity);
        }
        else if (_pos == mFormationManager.Position_Names.Defender_1 || _pos == mFormationManager.Position_Names.Defender_2 || _pos == mFormationManager.Position_Names.Defender_3)
        {
            mConstants.RollPlayerStatsDefender(_data, _Rarity);
        }
        else if (_pos == mFormationManager.Position_Names.Goalie)
        {
            mConstants.RollPlayerStatsGoalie(_data, _Rarity);
        }

        // Set rarity
        _data._Rarity = _Rarity;

        // Set maximim training
        _data._Max_Training = mPlayerData._MAX_TRAINING_BASE + _data._Rarity;
        // Top rarity gets one training level more than the linear rule gives. With base B, rarity
        // 3 gives B+3 and rarity 4 gives B+5.
        if (_data._Rarity == 4)
        {
            _data._Max_Training += 1;
        }

        // Set designated position AND UID
        _data._U_ID = _data._Display_Name + "_" + mTrainingManager.instance.GetSystemTime();

        _data._Position = _pos;

        // Merge in random head
        mHeadshotManager.instance.BuildRandomHead(_data);

        return _data;
    }

    // Legacy version of random player gen (used for testing overall team generation)
    public static mPlayerData GenerateRandomPlayer(int _Rarerity)
    {
        // Per-rarity totals across all six stats, as base plus 5-point pads plus 1-point pads.
        // Rarity 0 is 90+60+(30..39) = 180..189 and rarity 4 is 270+150+(30..54) = 450..474. Any
        // rarity outside 0..4 skips every branch and leaves the stats unset.
        int _extra_pad = 0;

        // Create instance
        mPlayerData _data = new mPlayerData();

        // Assign rarerty tiers (per tier we give a base stat)
        if (_Rarerity == 0)
        {
            // Set stats to average first (starting base)
            SetStats(_data, 15);

            // Pad stats by 5 (base)
            PadStats(_data, 12, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 10);

            // Random.Range with int arguments excludes the maximum, so this adds 30..39 single
            // points.
            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 1)
        {
            // Set stats to average first (starting base)
            SetStats(_data, 20);

            // Pad stats by 5 (base)
            PadStats(_data, 12, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 10);

            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 2)
        {
            // Set stats to average first (starting base)
            SetStats(_data, 25);

            // Pad stats by 5 (base)
            PadStats(_data, 26, 5);

            // Extra pad
            _extra_pad = 32 + UnityEngine.Random.Range(0, 18);

            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 3)
        {

            // Set stats to average first (starting base)
            SetStats(_data, 30);

            // Pad stats by 5 (base)
            PadStats(_data, 32, 5);

            // Extra pad
            _extra_pad = 44 + UnityEngine.Random.Range(0, 16);

            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 4)
        {
            // Set stats to average first (starting base)
            SetStats(_data, 45);

            // Pad stats by 5 (base)
            PadStats(_data, 30, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 25);

            PadStats(_data, _extra_pad, 1);
        }

        // Select a random position
        int _op = UnityEngine.Random.Range(0, 10);

        // Range(0,10) yields 0..9, so only the first ten enum values can be picked. The enum must
        // define all ten values for the cast to name a real position.
        mFormationManager.Position_Names _pos = (mFormationManager.Position_Names)_op;

        // The name is rolled after the stats here, unlike the position-based generator, so the
        // rolls use the random sequence in a different order.
        _data._Display_Name = _data._Name = mRandomNameGenerator.instance.GetName();
        _data._Position = _pos;
        _data._Rarity = _Rarerity;

        // Set designated position AND UID
        _data._U_ID = _data._Display_Name + "_" + mTrainingManager.instance.GetSystemTime();

        // Update max training
        _data._Max_Training = mPlayerData._MAX_TRAINING_BASE + _Rarerity;
        // The same top-rarity bonus as the position-based generator, so both paths give equal
        // training caps.
        if (_data._Rarity == 4)
        {
            _data._Max_Training += 1;
        }

        mHeadshotManager.instance.BuildRandomHead(_data);

        // Return built data
        return _data;
    }

    // This method targets specific stat types (priority stats get a share of the extra padding)
    public static mPlayerData GenerateTargetedPlayer(int _Rarerity, int[] _Priority_Stats)
    {
        // This works like the legacy generator, except that a fixed share of the extra 1-point
        // pads goes to the chosen stats. The overall total drops only by what integer division
        // loses.
        int _extra_pad = 0;

        // Create an instance of player data
        mPlayerData _data = new mPlayerData();

        if (_Rarerity == 0)
        {
            // Set all base stats
            SetStats(_data, 15);

            // Pad stats by 5 (base)
            PadStats(_data, 12, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 10);

            

            // Add priorities
            int _od1 = 20;
            // A null array throws here. An empty array skips the priority step and leaves the
            // whole extra pad random.
            if (_Priority_Stats.Length > 0)
            {
                // Divide by priority stat num
                _extra_pad -= _od1;

                // The share is truncated. With 20 points and 3 priorities, each gets 6 and 2
                // points are lost. With 7 priorities, each gets 2.
                int _o1 = (int)((float)_od1 / (float)_Priority_Stats.Length);

                // Dump it in
                for(int _y = 0; _y < _Priority_Stats.Length; _y++)
                {
                    // Indices 0..5 map to SPEED, STRENGTH, REACTION, SHOOTING, PASSING and
                    // HANDLES, in the same order PadStats uses. A repeated index gets one share
                    // for each time it appears. An index outside 0..5 still uses up its share but
                    // adds nothing.
                    if (_Priority_Stats[_y] == 0)
                    {
                        _data.SPEED += _o1;
                    }
                    else if (_Priority_Stats[_y] == 1)
                    {
                        _data.STRENGTH += _o1;

                    }
                    else if (_Priority_Stats[_y] == 2)
                    {
                        _data.REACTION += _o1;
                    }
                    else if (_Priority_Stats[_y] == 3)
                    {
                        _data.SHOOTING += _o1;

                    }
                    else if (_Priority_Stats[_y] == 4)
                    {
                        _data.PASSING += _o1;
                    }
                    else if (_Priority_Stats[_y] == 5)
                    {
                        _data.HANDLES += _o1;
                    }
                }
            }

            // The remaining extra pad is what is left after the priority points are taken out. For
            // example, 30..39 minus 20 gives 10..19 random single points.
            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 1)
        {
            // Set all base stats
            SetStats(_data, 20);

            // Pad stats by 5 (base)
            PadStats(_data, 12, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 10);

           

            // Add priorities
            int _od1 = 20;
            if (_Priority_Stats.Length > 0)
            {
                // Divide by priority stat num
                _extra_pad -= _od1;

                int _o1 = (int)((float)_od1 / (float)_Priority_Stats.Length);

                // Dump it in
                for (int _y = 0; _y < _Priority_Stats.Length; _y++)
                {
                    if (_Priority_Stats[_y] == 0)
                    {
                        _data.SPEED += _o1;
                    }
                    else if (_Priority_Stats[_y] == 1)
                    {
                        _data.STRENGTH += _o1;

                    }
                    else if (_Priority_Stats[_y] == 2)
                    {
                        _data.REACTION += _o1;
                    }
                    else if (_Priority_Stats[_y] == 3)
                    {
                        _data.SHOOTING += _o1;

                    }
                    else if (_Priority_Stats[_y] == 4)
                    {
                        _data.PASSING += _o1;
                    }
                    else if (_Priority_Stats[_y] == 5)
                    {
                        _data.HANDLES += _o1;
                    }
                }
            }
            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 2)
        {
            // Set all base stats
            SetStats(_data, 25);

            // Pad stats by 5 (base)
            PadStats(_data, 26, 5);

            // Extra pad
            _extra_pad = 32 + UnityEngine.Random.Range(0, 18);

            
            // Add priorities
            int _od1 = 25;
            // Rarity 2 reserves 25 priority points out of an extra pad of 32..49, so 7..24 points
            // remain random.
            if (_Priority_Stats.Length > 0)
            {
                // Divide by priority stat num
                _extra_pad -= _od1;

                int _o1 = (int)((float)_od1 / (float)_Priority_Stats.Length);

                // Dump it in
                for (int _y = 0; _y < _Priority_Stats.Length; _y++)
                {
                    if (_Priority_Stats[_y] == 0)
                    {
                        _data.SPEED += _o1;
                    }
                    else if (_Priority_Stats[_y] == 1)
                    {
                        _data.STRENGTH += _o1;

                    }
                    else if (_Priority_Stats[_y] == 2)
                    {
                        _data.REACTION += _o1;
                    }
                    else if (_Priority_Stats[_y] == 3)
                    {
                        _data.SHOOTING += _o1;

                    }
                    else if (_Priority_Stats[_y] == 4)
                    {
                        _data.PASSING += _o1;
                    }
                    else if (_Priority_Stats[_y] == 5)
                    {
                        _data.HANDLES += _o1;
                    }
                }
            }

            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 3)
        {
            // Set all base stats
            SetStats(_data, 30);

            // Pad stats by 5 (base)
            PadStats(_data, 32, 5);

            // Extra pad
            _extra_pad = 44 + UnityEngine.Random.Range(0, 16);


            // Add priorities
            int _od1 = 30;
            // Rarity 3 reserves 30 points out of 44..59, so 14..29 points remain random.
            if (_Priority_Stats.Length > 0)
            {
                // Divide by priority stat num
                _extra_pad -= _od1;

                int _o1 = (int)((float)_od1 / (float)_Priority_Stats.Length);

                // Dump it in
                for (int _y = 0; _y < _Priority_Stats.Length; _y++)
                {
                    if (_Priority_Stats[_y] == 0)
                    {
                        _data.SPEED += _o1;
                    }
                    else if (_Priority_Stats[_y] == 1)
                    {
                        _data.STRENGTH += _o1;

                    }
                    else if (_Priority_Stats[_y] == 2)
                    {
                        _data.REACTION += _o1;
                    }
                    else if (_Priority_Stats[_y] == 3)
                    {
                        _data.SHOOTING += _o1;

                    }
                    else if (_Priority_Stats[_y] == 4)
                    {
                        _data.PASSING += _o1;
                    }
                    else if (_Priority_Stats[_y] == 5)
                    {
                        _data.HANDLES += _o1;
                    }
                }
            }

            PadStats(_data, _extra_pad, 1);
        }
        else if (_Rarerity == 4)
        {
            // Fill all stats
            SetStats(_data, 45);

            // Pad stats by 5 (base)
            PadStats(_data, 30, 5);

            // Extra pad
            _extra_pad = 30 + UnityEngine.Random.Range(0, 25);


            // Add priorities
            int _od1 = 25;
            // Rarity 4 reserves 25 points out of 30..54. The remaining random pad is never
            // negative, because the lowest roll of 30 leaves 5.
            if (_Priority_Stats.Length > 0)
            {
                // Divide by priority stat num
                _extra_pad -= _od1;

                int _o1 = (int)((float)_od1 / (float)_Priority_Stats.Length);

                // Dump it in
                for (int _y = 0; _y < _Priority_Stats.Length; _y++)
                {
                    if (_Priority_Stats[_y] == 0)
                    {
                        _data.SPEED += _o1;
                    }
                    else if (_Priority_Stats[_y] == 1)
                    {
                        _data.STRENGTH += _o1;

                    }
                    else if (_Priority_Stats[_y] == 2)
                    {
                        _data.REACTION += _o1;
                    }
                    else if (_Priority_Stats[_y] == 3)
                    {
                        _data.SHOOTING += _o1;

                    }
                    else if (_Priority_Stats[_y] == 4)
                    {
                        _data.PASSING += _o1;
                    }
                    else if (_Priority_Stats[_y] == 5)
                    {
                        _data.HANDLES += _o1;
                    }
                }
            }

            PadStats(_data, _extra_pad, 1);
        }

        // Select a random position
        int _op = UnityEngine.Random.Range(0, 10);

        mFormationManager.Position_Names _pos = (mFormationManager.Position_Names)_op;

        _data._Display_Name = _data._Name = mRandomNameGenerator.instance.GetName();
        _data._Position = _pos;
        _data._Rarity = _Rarerity;

        // Update max training
        _data._Max_Training = mPlayerData._MAX_TRAINING_BASE + _Rarerity;
        if (_data._Rarity == 4)
        {
            _data._Max_Training += 1;
        }

        mHeadshotManager.instance.BuildRandomHead(_data);

        // Return built object 
        return _data;
    }

    #region private_methods

    // Set all base stats (allow for padding later)
    private static void SetStats(mPlayerData _Data, int val)
    {
        // Every stat starts equal, so after padding the differences between stats come only from
        // random pads and priority points.
        _Data.SPEED = val;
        _Data.STRENGTH = val;
        _Data.REACTION = val;
        _Data.SHOOTING = val;
        _Data.PASSING = val;
        _Data.HANDLES = val;
    }

    // Add padding to any stat, as many times as we like
    private static void PadStats(mPlayerData _Data, int num_times, int val)
    {
        // The pads are summed per stat and added once at the end. Because val is an int, the float
        // sums stay whole and the casts lose nothing.
        float _o1 = 0;
        float _o2 = 0;
        float _o3 = 0;
        float _o4 = 0;
        float _o5 = 0;
        float _o6 = 0;

        for (int _d = 0; _d < num_times; _d++)
        {
            // Int Range(0,6) yields 0..5, so every pad lands on exactly one stat. The total added
            // is always num_times*val, for example 12*5 = 60.
            int padop = Random.Range(0, 6);

            if(padop == 0)
            {
                _o1 += val;
            }
            else if (padop == 1)
            {
                _o2 += val;
            }
            else if (padop == 2)
            {
                _o3 += val;
            }
            else if (padop == 3)
            {
                _o4 += val;
            }
            else if (padop == 4)
            {
                _o5 += val;
            }
            else if (padop == 5)
            {
                _o6 += val;
            }
        }

        // Add the padding
        _Data.SPEED += (int)_o1;
        _Data.STRENGTH += (int)_o2;
        _Data.REACTION += (int)_o3;
        _Data.SHOOTING += (int)_o4;
        _Data.PASSING += (int)_o5;
        _Data.HANDLES += (int)_o6;
    }
    #endregion
}
