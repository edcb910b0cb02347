// Stand-in for the HidLibrary package, which the registries reachable here do not serve: finds
// the boards on USB through HidSharp, or hands back the stand-in board (StandInBoard.cs) when
// TIMEMASTER_STANDIN_BOARD holds a board id, with the chip's features from
// TIMEMASTER_STANDIN_CHIP.
using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

namespace HidLibrary
{
    public static class HidDevices
    {
        public const string StandInBoardVariable = "TIMEMASTER_STANDIN_BOARD";
        public const string StandInChipVariable = "TIMEMASTER_STANDIN_CHIP";

        private static StandInBoard standInBoard;

        /// <summary>
        /// The devices with this vendor and product id. With the variable set, the one stand-in
        /// board of the process takes the place of the USB devices.
        /// </summary>
        public static IEnumerable<HidDevice> Enumerate(int vendorId, int productId)
        {
            ushort boardId;
            if (ushort.TryParse(Environment.GetEnvironmentVariable(StandInBoardVariable), out boardId))
            {
                if (vendorId != StandInBoard.VendorId || productId != StandInBoard.ProductId)
                {
                    return Enumerable.Empty<HidDevice>();
                }
                if (standInBoard == null)
                {
                    standInBoard = new StandInBoard(boardId, Environment.GetEnvironmentVariable(StandInChipVariable));
                }
                return new HidDevice[] { standInBoard };
            }

            return DeviceList.Local.GetHidDevices(vendorId, productId)
                .Select(device => new HidDevice(device))
                .ToList();
        }
    }
}
