/*
 * Item buy, sell and acquisition messages that copy their fields to and from Lidgren buffers in a
 * fixed order. Optional st_update_inven and st_update_money structures are each preceded by a bool
 * presence flag, and the sell message sends inventory ids behind a one-byte count. The acquisition
 * classes and the sell reply add no fields and reuse other layouts through inheritance.
 */
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;

namespace qualalio
{
    /// <summary>
    /// Two optional parts in fixed order, the inventory update and then the money update, each
    /// behind its own flag.
    /// </summary>
    public class MPT_GU_ITEM_BUY_REP
    {
        public server.st_update_inven _st_update_inven;
        public qualalio.st_update_money _st_update_money;

        public MPT_GU_ITEM_BUY_REP()
        {
        }

        /// <summary>
        /// Each flag is read before deciding whether its structure follows; a false flag leaves
        /// that field as it was, null on a fresh object.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            bool exit;

            exit = _im.ReadBoolean();
            if (exit == true)
            {
                _st_update_inven = new server.st_update_inven();
                _st_update_inven.read(_im);
            }

            exit = _im.ReadBoolean();
            if (exit == true)
            {
                _st_update_money = new qualalio.st_update_money();
                _st_update_money.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            bool exit;

            exit = _st_update_inven != null ? true : false;
            _om.Write(exit);
            if (exit == true)
                _st_update_inven.write(_om);

            exit = _st_update_money != null ? true : false;
            _om.Write(exit);
            if (exit == true)
                _st_update_money.write(_om);
        }
    }

    public class MPT_UG_ITEM_SELL_REQ
    {
        public List<int> _sell_item_id = new List<int>();

        public st_update_money _st_update_money;

        public MPT_UG_ITEM_SELL_REQ()
        {
        }

        /// <summary>
        /// read appends to the list created at construction, so reading into the same object twice
        /// keeps the earlier ids; the count is one byte, 0 to 255.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            int count = _im.ReadByte();

            for (int ii = 0; ii < count; ii++)
            {
                int inven_id = _im.ReadInt32();
                _sell_item_id.Add(inven_id);
            }

            bool exit;
            exit = _im.ReadBoolean();
            if (exit == true)
            {
                _st_update_money = new qualalio.st_update_money();
                _st_update_money.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            byte count = (byte)_sell_item_id.Count;
            _om.Write(count);

            foreach (int item_id in _sell_item_id)
            {
                _om.Write(item_id);
            }

            bool exit;
            exit = _st_update_money != null ? true : false;
            _om.Write(exit);
            if (exit == true)
                _st_update_money.write(_om);
        }
    }

    /// <summary>
    /// Adds nothing, so the reply carries the same id list and optional money update as the
    /// request.
    /// </summary>
    public class MPT_GU_ITEM_SELL_REP : MPT_UG_ITEM_SELL_REQ
    {
        public MPT_GU_ITEM_SELL_REP()
        {
        }
    }

    /// <summary>
    /// Inherits the layout of MPT_UG_ITEM_BUY_REQ without adding fields.
    /// </summary>
    public class MPT_UG_ITEM_ACQU_REQ : MPT_UG_ITEM_BUY_REQ
    {
        public MPT_UG_ITEM_ACQU_REQ()
        {
        }
    }

    /// <summary>
    /// Same two optional updates as MPT_GU_ITEM_BUY_REP.
    /// </summary>
    public class MPT_GU_ITEM_ACQU_REP : MPT_GU_ITEM_BUY_REP
    {
        public MPT_GU_ITEM_ACQU_REP()
        {
        }
    }
}
