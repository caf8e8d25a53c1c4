/*
 * Builds, on first read, a table from each device type to the container types a request can target
 * on that device and the asset types that may exist there. TypeMapping bundles those three parts.
 * The Mapping getter fills a single static dictionary once and hands the same instance to every
 * caller afterwards. The asset lists come from each family's GetAllRegisteredTypes, so the table
 * holds those lists as they stood at first access.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Minerex.MediaFrame.Definition
{
    /// <summary>
    /// Plain value type with public fields; copying a TypeMapping copies only the references to its
    /// arrays, so both copies share the same Containers and Assets arrays.
    /// </summary>
    public struct TypeMapping
    {
        /// <summary>
        /// Stores the arguments as given; null arrays are accepted and kept.
        /// </summary>
        public TypeMapping(RegisteredType device, RegisteredType[] containers, RegisteredType[] assets)
        {
            Device = device;
            Containers = containers;
            Assets = assets;
        }

        /// <summary>
        /// A device type.
        /// </summary>
        public RegisteredType Device;

        /// <summary>
        /// A list of container types of the device type.
        /// </summary>
        public RegisteredType[] Containers;

        /// <summary>
        /// A list of types that can exist on the device.
        /// </summary>
        public RegisteredType[] Assets;
    }

    /// <summary>
    /// Defines a dictionary of Device-Container-Asset relationships.
    /// </summary>
    public static class RegisteredTypeMapping
    {
        /// <summary>
        /// Stays null until Mapping is first read; nothing in this class other than the Mapping
        /// getter assigns it.
        /// </summary>
        private static Dictionary<RegisteredType, TypeMapping> mapping;

        /// <summary>
        /// A Key-Value pair relating the names and values of device types to
        /// 1.)  The MediaFrame device type.
        /// 2.)  The MediaFrame container types the request can be made on.
        /// 3.)  All possible types a MediaFrame request could be made for.
        /// </summary>
        public static Dictionary<RegisteredType, TypeMapping> Mapping
        {
            // With MethodImplOptions.Synchronized on a static accessor, the runtime locks on the
            // type object for the whole getter, including every read after the first.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Synchronized, so the dictionary is built once and only read once filled.
                if (mapping == null)
                {
                    // Dictionary.Add throws on a repeated key, so each device type may appear as a
                    // key only once in the entries below.
                    mapping = new Dictionary<RegisteredType, TypeMapping>();

                    /* ASSET, DEVICE TYPE
                     * Profile/MSeries Containers
                     * Assets on the location
                     */
                    mapping.Add(
                        ManagedDevices.MSeriesRegisteredType,
                        new TypeMapping(
                            ManagedDevices.MSeriesRegisteredType,
                            new[] { ManagedDevicesContainers.MSeriesRegisteredType },
                        MSeriesAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.ProfileRegisteredType,
                        new TypeMapping(
                            ManagedDevices.ProfileRegisteredType,
                            new[] { ManagedDevicesContainers.MSeriesRegisteredType },
                        ProfileAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.K2RegisteredType,
                        new TypeMapping(
                            ManagedDevices.K2RegisteredType,
                            new[] { ManagedDevicesContainers.K2RegisteredType },
                        K2Assets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.NewsRegisteredType,
                        new TypeMapping(
                            ManagedDevices.NewsRegisteredType,
                            new[] { ManagedDevicesContainers.NewsRegisteredType },
                            NewsAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.NTFSRegisteredType,
                        new TypeMapping(
                            ManagedDevices.NTFSRegisteredType,
                            new[] { ManagedDevicesContainers.NewsRegisteredType },
                            NTFSAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.ProxyRegisteredType,
                        new TypeMapping(
                            ManagedDevices.ProxyRegisteredType,
                            new[] { ManagedDevicesContainers.ProxyRegisteredType },
                            ProxyAssets.GetAllRegisteredTypes()));
                            
                    mapping.Add(
                        ManagedDevices.TransferRegisteredType,
                        new TypeMapping(
                            ManagedDevices.AvalonArchiveRegisteredType,
                            new[] { ManagedDevicesContainers.AvalonArchiveRegisteredType },
                            ArchiveAssets.GetAllRegisteredTypes()));

                    // This archive entry lists two container types, and like the other archive
                    // entries it takes its assets from ArchiveAssets, so those devices report the
                    // same asset types.
                    mapping.Add(
                        ManagedDevices.DivaArchiveRegisteredType,
                        new TypeMapping(
                            ManagedDevices.DivaArchiveRegisteredType,
                            new[]
                            {
                                ManagedDevicesContainers.DivaCategoryRegisteredType,
                                ManagedDevicesContainers.DivaMediaRegisteredType
                            },
                            ArchiveAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.FlashNETArchiveRegisteredType,
                        new TypeMapping(
                            ManagedDevices.FlashNETArchiveRegisteredType,
                            new[] { ManagedDevicesContainers.FlashNETArchiveRegisteredType },
                            ArchiveAssets.GetAllRegisteredTypes()));

                    mapping.Add(
                        ManagedDevices.MOS_NRCSRegisteredType,
                        new TypeMapping(
                            ManagedDevices.MOS_NRCSRegisteredType,
                            new[] { ManagedDevicesContainers.NrcsRegisteredType },
                            NRCSAssets.GetAllRegisteredTypes()));
                }

                // Returns the shared instance, not a copy, so any change a caller makes to the
                // dictionary is seen by all later readers.
                return mapping;
            }
        }
    }
}
