using System;
using System.Collections.Generic;

namespace RALDATIA.MapDefs
{
    /// <summary>
    /// Builds an Area from a map's records, each base64 of a binary record that starts with the
    /// mark 01 01: one A (the area), then for every cell four W (its walls, by direction) closed by
    /// one C (the cell). Cells are placed in call order, x-major: the k-th C is the cell at
    /// x = k / Height, y = k % Height. An empty record keeps the defaults and still takes its place.
    /// </summary>
    public class MapLoader
    {
        private readonly List<Wall> _walls = new List<Wall>();
        private int _cells;

        public Area Area { get; } = new Area();

        private static BReader Open(string record)
        {
            var reader = new BReader(Convert.FromBase64String(record));
            reader.ReadShort();
            return reader;
        }

        /// <summary>
        /// The area: its number, name and abbreviation, then its width and height.
        /// </summary>
        public void A(string record)
        {
            if (record.Length == 0) return;
            var b = Open(record);
            b.ReadUShort();
            b.ReadString();
            b.ReadString();
            Area.Resize(b.ReadByte(), b.ReadByte());
        }

        /// <summary>
        /// A wall: its direction, a pad byte, its graphic, two pad bytes and its type, then its
        /// description.
        /// </summary>
        public void W(string record)
        {
            var wall = new Wall();
            if (record.Length > 0)
            {
                var b = Open(record);
                for (var i = 0; i < 7; i++) b.ReadByte();
                wall.Description = b.ReadString();
            }
            _walls.Add(wall);
        }

        /// <summary>
        /// A cell: its x, y and special byte, a pad byte and an int, then its description. It takes
        /// the walls given since the last cell.
        /// </summary>
        public void C(string record)
        {
            var cell = new Cell(_walls.ToArray());
            _walls.Clear();
            if (record.Length > 0)
            {
                var b = Open(record);
                b.ReadByte();
                b.ReadByte();
                cell.Special = b.ReadByte();
                b.ReadByte();
                b.ReadInt();
                cell.Description = b.ReadString();
            }
            Area[_cells / Area.Height, _cells % Area.Height] = cell;
            _cells++;
        }
    }
}
