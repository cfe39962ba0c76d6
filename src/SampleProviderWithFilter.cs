/*
 * Wraps an NAudio sample source and, on each Read, sends every returned sample through the whole
 * filter chain in array order, so each filter's output feeds the next; samples are rewritten in
 * place in the caller's buffer.
 */
using NAudio.Wave;

namespace boostmic7
{
    public class SampleProviderWithFilter : ISampleProvider
    {
        private readonly ISampleProvider sourceProvider;
        public Form1.FilterSetting[] filters;
        public SampleProviderWithFilter(ISampleProvider sourceProvider, Form1.FilterSetting[] filters)
        {
            this.sourceProvider = sourceProvider;
            this.filters = filters;
        }

        public WaveFormat WaveFormat => sourceProvider.WaveFormat;

        public int Read(float[] buffer, int offset, int count)
        {
            // 원본 ISampleProvider에서 오디오 데이터를 읽음
            int samplesRead = sourceProvider.Read(buffer, offset, count);
            // 필터 적용
            for (int i = 0; i < samplesRead; i++)
            {
                float tempValue = buffer[offset + i];
                // The filter array must be non-null, since foreach over null throws.
                foreach (var setting in filters)
                {
                    tempValue = setting.Filter.Transform(tempValue);
                }
                buffer[offset + i] = tempValue;
            }

            return samplesRead;
        }


    }
}
