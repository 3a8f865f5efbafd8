/*
 * Checks the behaviour of the description classes: property notification and change tracking with
 * reset, Id fields that follow the linked objects, and the choice of a registered device model by
 * the template's DeviceModelName.
 */
using System.Collections.Generic;
using DeviceDriverLib;
using DeviceManager;
using Xunit;

namespace MethodicDescriptionLib.Tests
{
	public class DescriptionTests
	{
		[Fact]
		public void Setters_NotifyAndMarkChanged_ResetClearsTheMethodicAndItsCollections()
		{
			var methodic = new MethodicDescription();
			var raised = new List<string>();
			methodic.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

			methodic.Code = "M1";
			methodic.Tests.Add(new TestDescription());
			methodic.Reagents.Add(new ReagentDescription());

			// Only Code is raised. Adding to Tests or Reagents raises no PropertyChanged on the
			// methodic, yet the next assert expects IsChanged to be true.
			Assert.Equal(new[] { "Code" }, raised);
			Assert.True(methodic.IsChanged);
			methodic.ResetToNonChanged();
			Assert.False(methodic.IsChanged);
			// ResetToNonChanged is expected to reach the collections' own IsChanged flags too, not
			// only the methodic's.
			Assert.False(methodic.Tests.IsChanged);
			Assert.False(methodic.Reagents.IsChanged);
		}

		[Fact]
		public void LinkedIds_FollowTheLinkedObject()
		{
			var test = new TestDescription { Id = 7 };
			var channel = new ChannelDescription { IdTest = 3 };
			var source = new ResultIntepretationMatrixSourceDescription { IdTest = 3 };

			channel.Test = test;
			source.Test = test;
			// Setting the link copies its Id (7) over the earlier IdTest of 3; clearing the link
			// expects IdTest to go back to null.
			Assert.Equal(7, channel.IdTest);
			Assert.Equal(7, source.IdTest);
			channel.Test = null;
			source.Test = null;
			Assert.Null(channel.IdTest);
			Assert.Null(source.IdTest);

			var threshold = new ThreasholdValueDescription { ResultFunctionParameter = new ResultCalculationFunctionResultDescription { Id = 5 } };
			var column = new ResultInterpretationMatrixClauseColumnDescription { ReactionMix = new ReactionMixDescription { Id = 6 } };
			// The reset comes first so that the later IsChanged being true shows that clearing a
			// link on its own counts as a change.
			threshold.ResetToNonChanged();
			column.ResetToNonChanged();
			threshold.ResultFunctionParameter = null;
			column.ReactionMix = null;
			Assert.True(threshold.IsChanged && threshold.IdResultFunctionParameter == null);
			Assert.True(column.IsChanged && column.IdReactionMix == null);
		}

		[Fact]
		public void AnalisysTemplate_SetsTheRegisteredDeviceModelOfItsName()
		{
			var model = new DeviceModel { Name = "Model A" };
			// DeviceModels is a static list, so this model stays registered for every later test
			// in the process.
			DeviceModelManager.DeviceModels.Add(model);
			var compatibility = new MethodicCompatibilityDescription();

			compatibility.AnalisysTemplate = new AnalisysTemplateDescription { DeviceModelName = "Model A" };
			Assert.Same(model, compatibility.DeviceInfo);
			compatibility.AnalisysTemplate = new AnalisysTemplateDescription { DeviceModelName = "Model B" };
			// A name with no registered model is expected to clear DeviceInfo rather than keep the
			// previous model.
			Assert.Null(compatibility.DeviceInfo);
		}
	}
}
