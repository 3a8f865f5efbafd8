/*
 * Describes one graph component: two name strings, a designation, a stroke colour, a component
 * type, and dash and thickness styles given as enum choices. Every setter except Guid's stores the
 * value and raises a change notification named after its property through the base class.
 */
using System;
using MethodicDescriptionLib.Enums;
using DeviceDriverLib;
using System.Xml.Serialization;
using System.Windows.Media;

namespace MethodicDescriptionLib
{
    public class GraphComponentDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        Guid guid;
        /// <summary>
        /// The Guid setter stores the value without a change notification.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// The colour starts as black, so a new component has a black stroke until StrokeColor is
        /// set.
        /// </summary>
        Color strokeColor = Colors.Black;
        string name1;
        public string Name1
        {
            get { return name1; }
            set
            {
                name1 = value;
                NotifyPropertyChanged("Name1");
            }
        }
        string name2;
        public string Name2
        {
            get { return name2; }
            set
            {
                name2 = value;
                NotifyPropertyChanged("Name2");
            }
        }
        string designation;
        public string Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                NotifyPropertyChanged("Designation");
            }
        }
        public Color StrokeColor
        {
            get { return strokeColor; }
            set
            {
                strokeColor = value;
                NotifyPropertyChanged("StrokeColor");
            }
        }
        E_GraphComponentType type;
        public E_GraphComponentType Type
        {
            get { return type; }
            set
            {
                type = value;
                NotifyPropertyChanged("Type");
            }
        }
        Enums.E_GraphDashType dashType;
        public Enums.E_GraphDashType DashType
        {
            get { return dashType; }
            set
            {
                dashType = value;
                NotifyPropertyChanged("DashType");
            }
        }
        Enums.E_GraphThicknessType thicknessType;
        public Enums.E_GraphThicknessType ThicknessType
        {
            get { return thicknessType; }
            set
            {
                thicknessType = value;
                NotifyPropertyChanged("ThicknessType");
            }
        }
    }

}
