/*
 * Reads guild mercenary data from positional lists: a low/high version pair and a mercenary avatar
 * with id, index, exp and enchant step. Items are taken in order with unchecked MoveNext, so the
 * lists need two and four items respectively. A number that fails TryParse becomes 0. The version
 * pair can also be written back in the same order it is read.
 */
using System.Collections.Generic;

namespace FenteRio
{
    public class st_guild_mercenary_version
    {
        public uint _low;
        public uint _high;
        public st_guild_mercenary_version()
        {
        }
        public void read(List<object> _list)
        {
            System.Collections.IEnumerator _enumerator = _list.GetEnumerator();

            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _low);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _high);
        }
        /// <summary>
        /// Writes [low, high] under the caller's key, so a later read of that list restores both
        /// values. Add throws if the key already exists.
        /// </summary>
        public void write(string key, Dictionary<string, object> _dic)
        {
            List<uint> _m_list = new List<uint>();
            _m_list.Add(_low);
            _m_list.Add(_high);

            _dic.Add(key, _m_list);
        }
    }

    public class st_guild_mercenary_avatar
    {
        public string _id = string.Empty;
        public uint _index;
        public uint _exp;
        public uint _enchant_step;

        public st_guild_mercenary_avatar()
        {
        }
        /// <summary>
        /// Expected order: id, index, exp, enchant step.
        /// </summary>
        public void read(List<object> _list)
        {
            System.Collections.IEnumerator _enumerator = _list.GetEnumerator();

            _enumerator.MoveNext();
            _id = _enumerator.Current.ToString();
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _index);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _exp);
            _enumerator.MoveNext();
            uint.TryParse(_enumerator.Current.ToString(), out _enchant_step);
        }
    }

}
