/*
 * Describes one condition column of a result interpretation matrix. It holds a matrix source, a
 * reaction mix and a channel, each as both a nullable id and an object, plus negative and positive
 * threshold values, a channel name and a display index. Assigning an object copies its Id into the
 * matching id field and raises notifications for both, while assigning an id alone leaves the
 * object untouched. The object properties carry XmlIgnore, so XML serialization writes and reads
 * only the ids, and after loading the objects stay null until something assigns them.
 */
using System;
using DeviceDriverLib;
using DeviceManager;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// Класс, описывающий столбец условий матрицы интерпретации результатов
    /// </summary>
    public class ResultInterpretationMatrixClauseColumnDescription : DescriptionBase
    {
        /// <summary>
        /// Each id field below sits beside its object field; the id becomes null when null is set
        /// through the object property.
        /// </summary>
        private long? idMatrixSource;
        private ResultIntepretationMatrixSourceDescription matrixSource;
        private ThreasholdValueDescription negativeThreasholdValue;
        private ThreasholdValueDescription positiveThreasholdValue;
        private long? idReactionMix;
        private ReactionMixDescription reactionMix;
        private long? idChannel;
        private ChannelDescription channel;

        public long? IdMatrixSource
        {
            get
            {
                return idMatrixSource;
            }
            set
            {
                // Does not clear or check matrixSource, so afterwards the id and the object may
                // refer to different sources.
                idMatrixSource = value;
                NotifyPropertyChanged("IdMatrixSource");
            }
        }

        [XmlIgnore]
        public ResultIntepretationMatrixSourceDescription MatrixSource
        {
            get
            {
                return matrixSource;
            }
            set
            {
                // Assigning the current source again does nothing and raises no notification; when
                // it does change, the id event is raised before the object event.
                if (matrixSource != value)
                {
                    matrixSource = value;
                    if (matrixSource != null)
                    {
                        idMatrixSource = matrixSource.Id;
                    }
                    else
                    {
                        idMatrixSource = null;
                    }
                    NotifyPropertyChanged("IdMatrixSource");
                    NotifyPropertyChanged("MatrixSource");
                }
            }
        }

        public ThreasholdValueDescription NegativeThreasholdValue
        {
            get
            {
                return negativeThreasholdValue;
            }
            set
            {
                // Thresholds have no id pair and no XmlIgnore, so they are serialized together
                // with the column.
                negativeThreasholdValue = value;

                NotifyPropertyChanged("NegativeThreasholdValue");
            }
        }

        public ThreasholdValueDescription PositiveThreasholdValue
        {
            get
            {
                return positiveThreasholdValue;
            }
            set
            {
                positiveThreasholdValue = value;

                NotifyPropertyChanged("PositiveThreasholdValue");
            }
        }

        public long? IdReactionMix
        {
            get
            {
                return idReactionMix;
            }
            set
            {
                idReactionMix = value;
                NotifyPropertyChanged("IdReactionMix");
            }
        }

        [XmlIgnore]
        public ReactionMixDescription ReactionMix
        {
            get
            {
                return reactionMix;
            }
            set
            {
                // The same pattern as MatrixSource applies: a non-null value copies its Id, null
                // clears the id, and both notify.
                if (reactionMix != value)
                {
                    reactionMix = value;
                    if (reactionMix != null)
                    {
                        idReactionMix = reactionMix.Id;
                    }
                    else
                    {
                        idReactionMix = null;
                    }
                    NotifyPropertyChanged("IdReactionMix");
                    NotifyPropertyChanged("ReactionMix");
                }
            }
        }

        public long? IdChannel
        {
            get
            {
                return idChannel;
            }
            set
            {
                // As with IdMatrixSource, writing the id here leaves channel as it was.
                idChannel = value;
                NotifyPropertyChanged("IdChannel");
            }
        }

        [XmlIgnore]
        public ChannelDescription Channel
        {
            get
            {
                return channel;
            }
            set
            {
                if (channel != value)
                {
                    channel = value;
                    if (channel != null)
                    {
                        idChannel = channel.Id;
                    }
                    else
                    {
                        idChannel = null;
                    }
                    NotifyPropertyChanged("IdChannel");
                    NotifyPropertyChanged("Channel");
                }
            }
        }

        /// <summary>
        /// ChannelName is stored on its own; this class never fills it from Channel.
        /// </summary>
        string channelName;
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; NotifyPropertyChanged("ChannelName"); }
        }

        int index;
        /// <summary>
        /// Индекс для отображения
        /// </summary>
        public int Index
        {
            get { return index; }
            // Notifies on every assignment, even an unchanged one, unlike the object properties,
            // which compare first.
            set { index = value; NotifyPropertyChanged("Index"); }
        }
    }
}
