@rem Stand-in for the TimeMaster installer, served by stubs/update-server: the update path
@rem downloads and starts it, then closes TimeMaster.
@echo This stands in for the TimeMaster 2.0 installer.
@pause
