/*
 * Holds one channel's settings: a name, a flag, a calibration priority, two binding strings and a
 * link to a test. Every setter except Guid's raises a change notification named after its property
 * through the base class. The test link is kept in two forms: the Test object, which XML
 * serialization skips, and IdTest, which reports that test's Id whenever one is attached, so
 * serialized output carries only the id.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DeviceDriverLib;
using MethodicDescriptionLib.Enums;

namespace MethodicDescriptionLib
{
    public class ChannelDescription : DescriptionBase, INamedDescription, IGuidDescription, IEditableObject
    {
        Guid guid;
        /// <summary>
        /// The Guid setter raises no change notification, unlike the other properties.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }
        bool isVKO = false;
        public bool IsVKO
        {
            get { return isVKO; }
            set
            {
                isVKO = value;
                NotifyPropertyChanged("IsVKO");
            }
        }
        int calibrationPriority = 0;
        public int CalibrationPriority
        {
            get { return calibrationPriority; }
            set
            {
                calibrationPriority = value;
                NotifyPropertyChanged("CalibrationPriority");
            }
        }
        string channelBinding1;
        public string ChannelBinding1
        {
            get { return channelBinding1; }
            set
            {
                channelBinding1 = value;
                NotifyPropertyChanged("ChannelBinding1");
            }
        }
        string channelBinding2;
        public string ChannelBinding2
        {
            get { return channelBinding2; }
            set
            {
                channelBinding2 = value;
                NotifyPropertyChanged("ChannelBinding2");
            }
        }

        long? idTest;
        public long? IdTest
        {
            // An attached Test's Id wins over the stored field, which is read only when no Test
            // object is attached.
            get {
                if (test != null) return test.Id;
                else return idTest;}

            set
            {
                // While a Test is attached, setting IdTest changes the stored field but not what
                // the getter returns.
                idTest = value;
                NotifyPropertyChanged("IdTest");
            }
        }

        TestDescription test;
        [XmlIgnore]
        public TestDescription Test
        {
            get { return test; }
            set
            {
                test = value;
                // Clearing Test also clears the stored id, so IdTest becomes null instead of going
                // back to an older value; a non-null test leaves idTest as it was.
                if (value == null) idTest = null;
                NotifyPropertyChanged("Test");
                // IdTest is notified as well because its getter depends on test.
                NotifyPropertyChanged("IdTest");
            }
        }
        public void BeginEdit()
        {
        }
        public void EndEdit()
        {
        }
        public void CancelEdit()
        {
        }
    }
}
